using TMPro;
using UnityEngine;

/// <summary>
/// カードの概要. Shows a card's name, icon and skill level, either of a master card (CardId) or of
/// one of the user's cards (UserCardId). Labels left unassigned in the inspector are skipped.
/// </summary>
public class UIViewCardSummary : MonoBehaviour
{
	[SerializeField]	public		UITexture		textureIcon;		//! アイコンテクスチャ
	[SerializeField]	public		UILabel			labelName;			//! 名称
	[SerializeField]	public		TextMeshPro		textMeshProName;	//! 名称
	[SerializeField]	protected	UILabel			labelSkillLvMax;	//! 最大スキルレベル

	private int cardId;
	private int userCardId;

	/// <summary>
	/// 表示するカードのマスターId; setting it shows the master card.
	/// </summary>
	public virtual int CardId
	{
		get { return cardId; }
		set
		{
			cardId = value;
			userCardId = 0;
			ApplyParam();
		}
	}

	/// <summary>
	/// 表示するユーザーカードのId; setting it shows that card of the user.
	/// </summary>
	public int UserCardId
	{
		get { return userCardId; }
		set
		{
			userCardId = value;
			uUserCard userCard = masterDataManager.Instance.GetUserCard(value);
			cardId = (userCard != null) ? userCard.cardId : 0;
			ApplyParam();
		}
	}

	/// <summary>
	/// スキルレベル: the user card's, 1 for a master card, -1 for a card without a skill.
	/// </summary>
	public int SkillLv { get; private set; }

	/// <summary>
	/// カードレベル: the user card's level, 1 for a master card, 0 when no card is shown.
	/// </summary>
	public int Level { get; private set; }

	protected uUserCard UserCard
	{
		get { return (0 < userCardId) ? masterDataManager.Instance.GetUserCard(userCardId) : null; }
	}

	/// <summary>
	/// パラメータのデータを更新する
	/// </summary>
	public virtual void ApplyParam()
	{
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);
		if (cardData == null)
		{
			ResetParam();
			return;
		}
		uUserCard userCard = UserCard;
		SkillLv = (cardData.CardSkillId <= 0) ? -1 : (userCard != null) ? userCard.cardSkillLevel : 1;
		Level = (userCard != null) ? userCard.level : 1;
		if (labelName != null) labelName.text = cardData.Name;
		if (textMeshProName != null) textMeshProName.text = cardData.Name;
		if (labelSkillLvMax != null) labelSkillLvMax.text = CardData.LastSkillLevel.ToString();
		if (textureIcon != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(cardId, textureIcon, (Texture2D x) => { if (textureIcon != null) textureIcon.mainTexture = x; });
		}
	}

	/// <summary>
	/// 表示を空にする
	/// </summary>
	public void ResetParam()
	{
		cardId = 0;
		userCardId = 0;
		SkillLv = -1;
		Level = 0;
		if (labelName != null) labelName.text = string.Empty;
		if (textMeshProName != null) textMeshProName.text = string.Empty;
		if (labelSkillLvMax != null) labelSkillLvMax.text = string.Empty;
		if (textureIcon != null) textureIcon.mainTexture = null;
	}

	/// <summary>
	/// 属性名 (an empty string when no card is shown)
	/// </summary>
	public string GetAttributeName()
	{
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);
		return (cardData != null) ? cardData.Attribute.GetAlias() : string.Empty;
	}
}
