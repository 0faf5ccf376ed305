/*
 * Lineup dialog for the Omega72 gacha. When shown, it clones one card item per reward in the
 * master lineup and then selects the first, so the summary view shows its card. Each item reports
 * clicks back through OnClick_Thumbnail, which updates the summary and moves the glow to the
 * matching item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGachaOmega72Detail : UIDialog
{
	/// <summary>
	/// More lineup ids than this turns on the arrows and pins the grid left: 5 ids turn them on, 4
	/// do not. The count includes ids that produced no card.
	/// </summary>
	public const int VIEW_CARD_NUM = 4;

	private bool isOnShown;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	[SerializeField]
	private GameObject cardBase;

	[SerializeField]
	private UICompositeToggle toggleArroeActice;

	[SerializeField]
	private UIScrollView scrollView;

	[SerializeField]
	private UIGrid grid;

	/// <summary>
	/// Holds the last selected assetValue. The initial -1 lets the first selection through.
	/// </summary>
	public int selectIndex = -1;

	public float girdOffsetX = -175f;

	private List<UIPartsGachaOmega72Item> cardList = new List<UIPartsGachaOmega72Item>();

	public UIDialogGachaOmega72Detail()
	{
	}

	protected override IEnumerator Init()
	{
		this.Canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.SetView());
		this.isOnShown = true;
		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	private IEnumerator SetView()
	{
		this.SetLineup();
		if (this.cardList.Count > 0)
		{
			this.OnClick_Thumbnail(this.cardList[0].assetValue);
		}
		yield break;
	}

	private void SetLineup()
	{
		List<int> rewardIds = masterDataManager.Instance.GachaOmega72LineUp.extendRewardIds;
		if (rewardIds == null)
		{
			return;
		}
		foreach (int rewardId in rewardIds)
		{
			ExtendRewardData rewardData = UISupporter.GetExtendRewardGachaData(rewardId);
			if (rewardData == null)
			{
				continue;
			}
			// The template is cloned and then activated, so cardBase itself can stay inactive.
			GameObject cardObject = UnityEngine.Object.Instantiate<GameObject>(this.cardBase.gameObject);
			cardObject.SetActive(true);
			cardObject.transform.parent = this.grid.transform;
			cardObject.transform.localScale = Vector3.one;
			cardObject.transform.localPosition = Vector3.zero;
			UIPartsGachaOmega72Item cardItem = cardObject.GetComponent<UIPartsGachaOmega72Item>();
			cardItem.SetView(rewardId, new Action<int>(this.OnClick_Thumbnail), false);
			this.cardList.Add(cardItem);
		}
		// Uses rewardIds.Count, not cardList.Count, so skipped ids still count toward showing the
		// arrows.
		bool isArrowActive = VIEW_CARD_NUM < rewardIds.Count;
		if (this.toggleArroeActice != null)
		{
			this.toggleArroeActice.SetBooleanValue(isArrowActive);
		}
		if (isArrowActive)
		{
			this.grid.pivot = UIWidget.Pivot.TopLeft;
			// Shifts the grid to girdOffsetX, which defaults to -175.
			RsUtil.SetLocalX(this.grid.transform, this.girdOffsetX);
		}
		if (this.grid != null)
		{
			this.grid.repositionNow = true;
		}
	}

	private void OnClick_Thumbnail(int assetValue)
	{
		// Clicking the card that is already selected does nothing.
		if (assetValue == this.selectIndex)
		{
			return;
		}
		CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
		int cardId = cardData.CardId;
		this.viewCardSummary.CardId = cardId;
		foreach (UIPartsGachaOmega72Item card in this.cardList)
		{
			// Exactly the items whose assetValue matches glow; every other item is switched off.
			card.SetGlow(card.assetValue == assetValue);
		}
		this.selectIndex = assetValue;
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
