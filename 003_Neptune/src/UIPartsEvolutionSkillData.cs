/*
 * Shows one card's skill: name, description, level and a power indicator. CardData must be set
 * before SetView, and UserCardData is optional. For an owned card the user's skill level and skill
 * id are used. Otherwise CardData.LastSkillLevel is used with the card's own skill id.
 */
using UnityEngine;

/**
 * カード（超進化）スキルのUIパーツクラス
 */
public class UIPartsEvolutionSkillData : UIParts
{

	// スキル名
	[SerializeField]
	private UILabel					skillNameLabel;

	// スキルレベル
	[SerializeField]
	private UILabel					currentSkillLevelLabel;
	[SerializeField]
	private UILabel					maxSkillLevelLabel;

	// スキル倍率
	[SerializeField]
	private UILabel					skillPowerLabel;

	// スキルデスクリプション
	[SerializeField]
	private UILabel					skillDeciptionLabel;

	// スキル倍率トグル
	[SerializeField]
	private UICompositeToggle		skillPowerToggle;

	// 所持しているか
	private uUserCard uCardData;

	// カード情報
	private CardData cardData = null;

	// widget
	private UIWidget widget;

	public uUserCard UserCardData
	{
		set
		{
			uCardData = value;
		}
	}

	public CardData CardData
	{
		set
		{
			cardData = value;
		}
	}

	// アルファ値設定
	public float Alpha
	{
		set
		{
			// The widget is looked up only on the first Alpha assignment and reused after that.
			if (widget == null)
			{
				widget = GetComponent<UIWidget> ();
			}

			widget.alpha = value;
		}
	}

	/**
	 * カード（超進化）スキルの表示初期設定
	 */
	public void SetView()
	{
		CardSkillData skillData = masterDataManager.Instance.GetCardSkillData (cardData.CardSkillId);
		// If the skill is missing from master data, the method returns early and leaves every
		// label unchanged.
		if (skillData == null) return;

		int effectValue = 0;

		skillNameLabel.text		= skillData.CardSkillName;
		skillDeciptionLabel.text = skillData.CardSkillDetail;

		if (uCardData != null)
		{
			currentSkillLevelLabel.text	= uCardData.cardSkillLevel.ToString();
			// Integer division drops the remainder, so a value of 250 gives 2.
			effectValue = masterDataManager.Instance.GetCardSkillEffectValue (uCardData.cardSkillLevel,
				uCardData.cardSkillId) / 100;
		}
		else 
		{
			// 所持していない場合は
			currentSkillLevelLabel.text = CardData.LastSkillLevel.ToString ();
			effectValue = masterDataManager.Instance.GetCardSkillEffectValue (CardData.LastSkillLevel,
				cardData.CardSkillId) / 100;

		}
			// スキルパワー表示タイプ（星、数字、非表示）
		masterDataManager.SKILL_SHOW_TYPE	skillShowType
							= masterDataManager.Instance.GetCardDisplayPower(uCardData != null ? uCardData.cardSkillLevel : CardData.LastSkillLevel, cardData.CardSkillId);

		// NONE hides the toggle; any other show type maps to its integer value minus one.
		if (skillShowType == masterDataManager.SKILL_SHOW_TYPE.NONE)
		{
			// 非表示
			skillPowerToggle.gameObject.SetActive(false);
		}
		else
		{
			skillPowerToggle.indexValue	= (int)skillShowType - 1;
		}
	}

}
