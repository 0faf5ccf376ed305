/*
 * Shows the confirmation panel for a card limit break and sends the request. SetValue reads the
 * base card id and the material card ids from masterDataManager.smithWork.limitBreakData and
 * creates one material summary per id. It adds up the materials' evolution steps to predict the
 * resulting step, capped at the base card's last step, and uses that prediction to switch
 * warnings, the level-after labels and the limit effect sprites. CheckCanValue then compares the
 * simulation view's money with the required cost and sets the execute button's toggle. On click,
 * that toggle decides whether to show the stored alert or send an evolution request batched with
 * refresh requests.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSmithEnhanceSelectLimitArms : MonoBehaviour
{
	public UIDialogLimitBreakSelectUseCard ParentDialog;

	[SerializeField]
	private UILabel labelWarningKira;

	[SerializeField]
	private UILabel labelWarningMaxKira;

	public UIButtonTween buttonExecEnhance;

	public UIButtonTween buttonExecEnhanceCancel;

	public UICompositeToggle toggleExecbutton;

	[SerializeField]
	private UIViewEnhanceSimulationSummary viewSimulationLimitBreak;

	[SerializeField]
	private UIGrid MatCardGrid;

	public uUserCard _baseUserCard;

	public CardData _baseCardData;

	private uAssetData _evolutionNeedAssetList;

	[SerializeField]
	private UILabel labelAlertArmsEnhance;

	private int userGameMoney;

	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();

	public string execAlertMsg = string.Empty;

	private string confirmDialogString;

	[SerializeField]
	private UIViewCardSummary viewBaseCard;

	[SerializeField]
	private List<GameObject> LimitEffectSpriteList;

	[SerializeField]
	private UITable tableWindow;

	[SerializeField]
	private UILabel labelLimitMax;

	[SerializeField]
	private UILabel labelLimitOverAlert;

	[SerializeField]
	private UIWidget widgetLvAfter;

	[SerializeField]
	private UIWidget widgetLvMaxAfter;

	[SerializeField]
	private UILabel labelAfterLv;

	[SerializeField]
	private UILabel labelAfterMaxLv;

	[SerializeField]
	private GameObject AlertBox;

	[SerializeField]
	private UITable TableAlertBox;

	[SerializeField]
	private UILabel Label_OverMaxAlert;

	public UITransition transitionParentUI;

	private UIViewEnhanceSimulationSummary viewSimulation
	{
		get
		{
			return this.viewSimulationLimitBreak;
		}
	}

	/// <summary>
	/// When active, only the text is written and the label's active state is left as it is. When
	/// inactive, the label is hidden. The window table is flagged for repositioning in both cases
	/// because the label's size or visibility may have changed.
	/// </summary>
	private void SetupLabelAlert(bool isActive, string text)
	{
		if (isActive)
		{
			this.labelAlertArmsEnhance.text = text;
		}
		else
		{
			this.labelAlertArmsEnhance.gameObject.SetActive(false);
		}
		this.tableWindow.repositionNow = true;
	}

	public void SetValue()
	{
		uUserStatusData userStatusData = (masterDataManager.Instance.UserStatus != null) ? masterDataManager.Instance.UserStatus.playerInfo : null;
		this.userGameMoney = userStatusData.gamemoney;
		this._baseUserCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
		this._baseCardData = masterDataManager.Instance.GetCardData(this._baseUserCard.cardId);
		this.confirmDialogString = "限界突破します、よろしいですか？";
		// One summary prefab is created per material id under MatCardGrid. The grid is
		// repositioned once, after all of them have been added.
		foreach (int materialUserCardId in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
		{
			UIViewCardEnhanceSummary materialSummary = RsGUIManager.CreateUI<UIViewCardEnhanceSummary>("UIPartsLimitBreakSelectUseCard", this.MatCardGrid.gameObject, true);
			materialSummary.UserCardId = materialUserCardId;
		}
		this.MatCardGrid.Reposition();
		// A second pass over the same ids gathers three totals: the sum of the materials'
		// evolution steps, the highest material level, and whether any material is kira.
		int totalEvolutionStep = 0;
		int maxMaterialLevel = 0;
		bool hasKiraMaterial = false;
		foreach (int materialId in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
		{
			uUserCard userCard = masterDataManager.Instance.GetUserCard(materialId);
			CardData cardData = masterDataManager.Instance.GetCardData(userCard.cardId);
			totalEvolutionStep += (int)cardData.EvolutionStep;
			maxMaterialLevel = Mathf.Max(maxMaterialLevel, userCard.level);
			hasKiraMaterial |= cardData.KiraFlg;
		}
		// Example: base step 2, materials adding 3, last step 4 gives 5, which is capped to 4.
		// cardDataEvolution is the series entry at that capped step and is used only for the
		// max-level comparison below.
		int afterEvolutionStep = (int)(this._baseCardData.EvolutionStep + totalEvolutionStep);
		if (afterEvolutionStep > this._baseCardData.LastEvolutionStep)
		{
			afterEvolutionStep = this._baseCardData.LastEvolutionStep;
		}
		CardData cardDataEvolution = masterDataManager.Instance.GetCardDataEvolution(this._baseCardData.CardSeriesId, afterEvolutionStep);
		bool showAlertBox = false;
		// This check uses the uncapped sum, so the overflow alert appears only when the materials
		// would go past the last step. In the example above, 5 > 4.
		if (this._baseCardData.EvolutionStep + totalEvolutionStep > this._baseCardData.LastEvolutionStep)
		{
			this.Label_OverMaxAlert.gameObject.SetActive(true);
			showAlertBox = true;
		}
		else
		{
			this.Label_OverMaxAlert.gameObject.SetActive(false);
		}
		// This warning depends only on the base card already being at its last step. Unlike the
		// other two warnings, it does not set showAlertBox.
		if (this._baseCardData.EvolutionStep == this._baseCardData.LastEvolutionStep)
		{
			this.labelWarningMaxKira.gameObject.SetActive(true);
		}
		else
		{
			this.labelWarningMaxKira.gameObject.SetActive(false);
		}
		// The check splits three ways. With last step 4: a sum of 5 shows the over-limit alert,
		// exactly 4 shows the limit-max label, and 3 hides both.
		if (this._baseCardData.EvolutionStep + totalEvolutionStep > this._baseCardData.LastEvolutionStep)
		{
			this.labelLimitOverAlert.gameObject.SetActive(true);
			this.labelLimitMax.gameObject.SetActive(false);
		}
		else if (this._baseCardData.EvolutionStep + totalEvolutionStep >= this._baseCardData.LastEvolutionStep)
		{
			this.labelLimitOverAlert.gameObject.SetActive(false);
			this.labelLimitMax.gameObject.SetActive(true);
		}
		else
		{
			this.labelLimitOverAlert.gameObject.SetActive(false);
			this.labelLimitMax.gameObject.SetActive(false);
		}
		// The kira warning appears only when the base card is not kira and at least one material
		// is.
		if (!this._baseCardData.KiraFlg && hasKiraMaterial)
		{
			this.labelWarningKira.gameObject.SetActive(true);
			showAlertBox = true;
		}
		else
		{
			this.labelWarningKira.gameObject.SetActive(false);
		}
		// The alert table is repositioned after its children have been toggled. The box itself is
		// shown only if the overflow or kira warning set showAlertBox.
		this.TableAlertBox.Reposition();
		this.AlertBox.gameObject.SetActive(showAlertBox);
		// The level shown afterwards is the highest material level. It is displayed only when that
		// level is above the base card's current level.
		if (this._baseUserCard.level < maxMaterialLevel)
		{
			this.widgetLvAfter.gameObject.SetActive(true);
			this.labelAfterLv.text = string.Format("{0}", maxMaterialLevel);
		}
		else
		{
			this.widgetLvAfter.gameObject.SetActive(false);
		}
		// The max level shown afterwards comes from the series entry at the capped step. It is
		// displayed only when that entry raises MaxLevel.
		if (this._baseCardData.MaxLevel < cardDataEvolution.MaxLevel)
		{
			this.widgetLvMaxAfter.gameObject.SetActive(true);
			this.labelAfterMaxLv.text = string.Format("{0}", cardDataEvolution.MaxLevel);
		}
		else
		{
			this.widgetLvMaxAfter.gameObject.SetActive(false);
		}
		// This turns on one effect sprite for each step gained, with step i mapped to list index
		// i-1, so step 0 has no sprite. Example: base step 1 and after-step 3 activate indices 0
		// and 1. Sprites are only switched on here, never off.
		for (int i = (int)this._baseCardData.EvolutionStep; i < afterEvolutionStep; i++)
		{
			if (i - 1 >= 0)
			{
				this.LimitEffectSpriteList[i - 1].SetActive(true);
			}
		}
		this.viewBaseCard.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
		// This is Unity's object truth test, so the call is skipped if the serialized view is
		// unset or destroyed.
		if (this.viewSimulation)
		{
			this.viewSimulation.ApplyParam();
		}
		// CheckCanValue reads gameMoney and RequiredMoney from the simulation view, so it runs
		// after the view has been refreshed with ApplyParam.
		this.CheckCanValue();
		this.tableWindow.repositionNow = true;
	}

	/// <summary>
	/// The toggle value set here is what OnClick_ExecEnhance later reads to decide between the
	/// alert and the request. When money is short, the toggle is set false, the button's press
	/// animation is removed, and the message found under the key is stored and shown on the alert
	/// label.
	/// </summary>
	public void CheckCanValue()
	{
		this.execAlertMsg = string.Empty;
		if (this.viewSimulation.gameMoney < (long)this.viewSimulation.RequiredMoney)
		{
			this.toggleExecbutton.booleanValue = false;
			this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
			this.execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_MANA_EMP");
			this.SetupLabelAlert(true, this.execAlertMsg);
		}
		else
		{
			this.toggleExecbutton.booleanValue = true;
			this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
		}
		this.buttonExecEnhance.ApplyAnimPreset();
	}

	/// <summary>
	/// Both buttons are disabled first so the request cannot be sent twice. They are enabled again
	/// after the alert is shown, or in OnFailed_CommandEnhance.
	/// </summary>
	private void OnClick_ExecEnhance(UIButtonTween _v)
	{
		UISupporter.SetEnableButtonTween(this.buttonExecEnhance, false);
		UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, false);
		masterDataManager.AnimationBlacksmithData.CardId = this._baseUserCard.cardId;
		if (!_v.GetComponent<UICompositeToggle>().booleanValue)
		{
			UIDialogMsg.ShowDialog(string.Empty, this.execAlertMsg, global::UIDialog.CommandType.OK, delegate (int x)
			{
			});
			UISupporter.SetEnableButtonTween(this.buttonExecEnhance, true);
			UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, true);
		}
		else
		{
			this.ExecSkillEnganceOrLimitBreak();
		}
	}

	/// <summary>
	/// The card is cloned into BeforeUserCard before the request is sent, so the pre-break state is
	/// still available after the card list refresh replaces the user card data.
	/// </summary>
	private void ExecSkillEnganceOrLimitBreak()
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
		int limitBreaedId = masterDataManager.smithWork.limitBreakData.userCardId;
		uUserCard userCard = masterDataManager.Instance.GetUserCard(limitBreaedId);
		masterDataManager.smithWork.CurrentUserCardId = limitBreaedId;
		masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)userCard.Clone();
		// The evolution request comes first in the batch. It is followed by refreshes of user
		// status, mission clear count, items, cards and decks, and the callback is typed to the
		// evolution response.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		global::APIRequestCardEvolution evolutionRequest = new global::APIRequestCardEvolution();
		evolutionRequest.baseCard = limitBreaedId;
		evolutionRequest.useCardIds = new List<object>();
		foreach (int materialUserCardId in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
		{
			evolutionRequest.useCardIds.Add(materialUserCardId);
		}
		requestList.Add(evolutionRequest);
		requestList.Add(new global::APIRequestUserStatus());
		requestList.Add(new global::APIRequestMissionNormalClearCount());
		requestList.Add(new global::APIRequestItemList());
		requestList.Add(new global::APIRequestCardList());
		requestList.Add(new global::APIRequestCardDeckList());
		APIAgent.Instance.Access<global::APIResponseRequestCardEvolution>(requestList, delegate(global::APIResponseRequestCardEvolution res)
		{
			// A non-null errorListKey and a transport error both go to the failure handler, which
			// only re-enables the buttons.
			if (res.errorListKey == null)
			{
				this.OnSuccess_CommandEnhance();
			}
			else
			{
				this.OnFailed_CommandEnhance();
			}
		}, delegate(APIError e)
		{
			this.OnFailed_CommandEnhance();
		}, false, false, false, false, -1, -1, 0f, false);
	}

	/// <summary>
	/// On success the buttons stay disabled, and the enhance effect screen is requested.
	/// </summary>
	private void OnSuccess_CommandEnhance()
	{
		RsGUIManager.ReqScreen<UIScreenSmithCommonEnhanceEffect>("UIScreenSmithCommonEnhanceEffect", true, false, false, delegate(UIScreenSmithCommonEnhanceEffect screen)
		{
		});
	}

	private void OnFailed_CommandEnhance()
	{
		UISupporter.SetEnableButtonTween(this.buttonExecEnhance, true);
		UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, true);
	}

	/// <summary>
	/// Cancel only shows the parent transition. Nothing in the smith work data is reset here.
	/// </summary>
	private void OnClick_Cancell()
	{
		this.transitionParentUI.Show(true);
	}
}
