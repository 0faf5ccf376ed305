using UnityEngine;

/// <summary>
/// 鍛錬用のカード概要. A card summary that also shows the card's lock state, its maximum level and
/// its limit-break steps, and holds the buttons for changing the base card.
/// </summary>
public class UIViewCardEnhanceSummary : UIViewCardSummary
{
	[SerializeField]	public		UISprite		spriteSelect;				//! 選択中
	[SerializeField]	public		UIButtonTween	buttonChangeBaseArms;		//! ベースカード変更
	[SerializeField]	public		UIButtonTween	buttonChangeFirstBaseArms;	//! ベースカード選択
	[SerializeField]	private		UILabel			labelLevelMax;				//! 最大レベル
	[SerializeField]	private		UILabel			labelLimit;					//! 限界突破段数
	[SerializeField]	private		UISprite		spriteLock;					//! ロック

	private int statusFlg;
	private int levelMax;
	private int limitPlus;
	private int limitLastCount;

	/// <summary>
	/// The shown card's status flags as a number (uUserCard.eStatusFlgs; FAVO is the lock), 0 for a
	/// master card. Setting it only changes what is shown.
	/// </summary>
	public int StatusFlg
	{
		get { return statusFlg; }
		set
		{
			statusFlg = value;
			if (spriteLock != null) spriteLock.gameObject.SetActive((value & (int)uUserCard.eStatusFlgs.FAVO) != 0);
		}
	}

	/// <summary>
	/// 表示する最大レベル
	/// </summary>
	public int LevelMax
	{
		get { return levelMax; }
		set
		{
			levelMax = value;
			if (labelLevelMax != null) labelLevelMax.text = value.ToString();
		}
	}

	/// <summary>
	/// 表示する限界突破段数
	/// </summary>
	public int LimitPlus
	{
		get { return limitPlus; }
		set
		{
			limitPlus = value;
			ShowLimit();
		}
	}

	/// <summary>
	/// 限界突破できる最後の段数
	/// </summary>
	public int LimitLastCount
	{
		get { return limitLastCount; }
		set
		{
			limitLastCount = value;
			ShowLimit();
		}
	}

	/// <summary>
	/// 今回増えた限界突破段数
	/// </summary>
	public int UpdateLimit { get; set; }

	public override void ApplyParam()
	{
		base.ApplyParam();
		uUserCard userCard = UserCard;
		StatusFlg = (userCard != null) ? (int)userCard.statusFlgs : 0;
		CardData cardData = masterDataManager.Instance.GetCardData(CardId);
		if (cardData != null)
		{
			levelMax = cardData.MaxLevel;
			limitPlus = cardData.EvolutionStep;
			limitLastCount = cardData.LastEvolutionStep;
			LevelMax = levelMax;
			ShowLimit();
		}
	}

	/// <summary>
	/// Shows the card as it is after an enhancement of _before; the new values are shown at once.
	/// </summary>
	public void SetAnimByBeforeCard(uUserCard _before)
	{
		ApplyParam();
	}

	/// <summary>
	/// 配置の調整
	/// </summary>
	public void SetLayout(bool _isAdjust)
	{
		if (_isAdjust)
		{
			UILayoutOrder.StartAdjustLayoutCoroutine(gameObject);
		}
	}

	private void ShowLimit()
	{
		if (labelLimit != null) labelLimit.text = limitPlus + "/" + limitLastCount;
	}
}
