/*
 * Shows the confirmation before a card evolves, with the level and rarity before and after, and
 * the mana the player gets back. The caller runs Boot, which reads master data for the card and
 * for its next evolution step. Boot fills the labels and rarity toggles and works out the mana
 * refund, which also decides whether the limit objects are shown. Pressing evolve opens a second
 * confirm dialog and gives it a delegate. When that delegate is called, this dialog passes the
 * before and after card ids back to the callback it got in Boot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogManaEnhanceSelectConfirm : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private List<UICompositeToggle> toggleAfterRareList;

	[SerializeField]
	private List<UILabel> labelAfterRankList;

	[SerializeField]
	private UICompositeToggle toggleBeforeRare;

	[SerializeField]
	private UILabel labelBeforeRank;

	[SerializeField]
	private UILabel labelReturnMana;

	[SerializeField]
	private List<GameObject> objectLimitList;

	private UIDialogManaEnhanceSelect.AnimCardEvolution callback;

	private int cardSeriesId;

	/// <summary>
	/// Each member's position is the index given to a rarity toggle: SSR is 0, SR 1, RR 2 and R 3.
	/// </summary>
	public enum RANK
	{
		SSR,
		SR,
		RR,
		R
	}

	/// <summary>
	/// STAR5 gives SSR and so toggle index 0, while STAR2 gives R and index 3; any other rarity
	/// also falls back to R.
	/// </summary>
	private RANK GetRankEnum(CardData.eCardRare rare)
	{
		switch (rare)
		{
		case CardData.eCardRare.STAR2:
			return RANK.R;
		case CardData.eCardRare.STAR3:
			return RANK.RR;
		case CardData.eCardRare.STAR4:
			return RANK.SR;
		case CardData.eCardRare.STAR5:
			return RANK.SSR;
		default:
			return RANK.R;
		}
	}

	/// <summary>
	/// Looks up the experience row for the card's experience type twice: once at level rank and
	/// once at the evolved card's MaxLevel. It returns the first total minus the second, so totals
	/// of 1000 and 600 give 400. The Find calls return null when no row matches.
	/// </summary>
	private int GetReturnMana(int cardId, int rank, CardData cardDataBefore, CardData cardDataAfter)
	{
		int level = cardDataAfter.MaxLevel;
		int experienceType = cardDataBefore.ExperienceType;
		CardExperienceData cardExperienceData = masterDataManager.Instance.MasterCardExperienceList.Find((CardExperienceData x) => x.ExperienceType == experienceType && x.Level == rank);
		CardExperienceData cardExperienceData2 = masterDataManager.Instance.MasterCardExperienceList.Find((CardExperienceData x) => x.ExperienceType == experienceType && x.Level == level);
		return cardExperienceData.ExperienceNum - cardExperienceData2.ExperienceNum;
	}

	/// <summary>
	/// callback is stored first because OnClick_Evolution forwards the evolution result to it
	/// later.
	/// </summary>
	public void Boot(int cardId, int rank, UIDialogManaEnhanceSelect.AnimCardEvolution callback)
	{
		this.callback = callback;
		canvas.CanvasIn();
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);
		cardSeriesId = cardData.CardSeriesId;
		// The next form is the card in the same series whose EvolutionStep is one higher than the
		// current card's.
		CardData cardDataEvolution = masterDataManager.Instance.GetCardDataEvolution(cardSeriesId, cardData.EvolutionStep + 1);
		CardData.eCardRare rare = cardDataEvolution.Rare;
		int maxLevel = cardDataEvolution.MaxLevel;
		int returnMana = GetReturnMana(cardId, rank, cardData, cardDataEvolution);
		// Every after-rarity toggle gets the same index, and every after label shows the evolved
		// MaxLevel.
		foreach (UICompositeToggle toggleAfterRare in toggleAfterRareList)
		{
			toggleAfterRare.indexValue = (int)GetRankEnum(rare);
		}
		foreach (UILabel labelAfterRank in labelAfterRankList)
		{
			labelAfterRank.text = maxLevel.ToString();
		}
		labelBeforeRank.text = rank.ToString();
		toggleBeforeRare.indexValue = (int)GetRankEnum(cardData.Rare);
		// The format adds thousands separators, so 12345 is shown as 12,345.
		labelReturnMana.text = $"{returnMana:#,0}";
		// The check uses the mana the player would have after the refund. The limit objects are
		// hidden only when that total is not at the limit; otherwise they keep their current
		// active state.
		int value = masterDataManager.Instance.UserStatus.playerInfo.gamemoney + returnMana;
		if (!UISupporter.IsLimitMana(value))
		{
			foreach (GameObject objectLimit in objectLimitList)
			{
				objectLimit.gameObject.SetActive(false);
			}
		}
	}

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	/// <summary>
	/// The second dialog needs only the series id, and its completion is routed through
	/// AnimCardEvolutionDelegate.
	/// </summary>
	private void OnClick_Evolution()
	{
		UIDialogPalaceManaFountainEvolutionConfirm uIDialogPalaceManaFountainEvolutionConfirm = RsGUIManager.ReqDialog<UIDialogPalaceManaFountainEvolutionConfirm>("Town/UIDialogPalaceManaFountainEvolutionConfirm");
		uIDialogPalaceManaFountainEvolutionConfirm.CardSeriesId = cardSeriesId;
		uIDialogPalaceManaFountainEvolutionConfirm.mCallBack = new UIDialogPalaceManaFountainEvolutionConfirm.AnimCardEvolution(AnimCardEvolutionDelegate);
	}

	/// <summary>
	/// Forwards the ids unchanged to the callback stored in Boot.
	/// </summary>
	private void AnimCardEvolutionDelegate(int BeforeCardId, int AfterCardId)
	{
		callback(BeforeCardId, AfterCardId);
	}
}
