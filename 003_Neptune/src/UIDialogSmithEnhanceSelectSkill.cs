using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI spawn after clicking [Fusion Skill] button on central under-bar in cards detail screen.
/// </summary>
public class UIDialogSmithEnhanceSelectSkill : UIDialog
{
	// Enhance-exec confirmed button control.
	public UIButtonTween buttonExecEnhance;
	public UIButtonTween buttonExecEnhanceCancel;
	
	// === Section1: UI Parameters ===
	[SerializeField]
	private UILabel labelTitle;
	[SerializeField]
	private UILabel execButtonTitle;
	public UICompositeToggle toggleExecbutton;
	[SerializeField]
	private UIViewEnhanceSimulationSummary viewSimulationSkillEnhance;
	private UIViewEnhanceSimulationSummary viewSimulation {get{return viewSimulationSkillEnhance;}}
	// === Section2: UI Parameters ===
	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();
	public uUserCard __userCard;
	public CardData __cardData;
	private uAssetData _skillneedAssetList;		// uAssetData
	private CardSkillData _skillDataCurrent;	// CardSkillData
	[SerializeField]
	private UILabel labelAlertArmsEnhance;
	private int userGameMoney;
	private string confirmDialogString;
	public string execAlertMsg = string.Empty;
	[SerializeField]
	private UILabel labelUseItemName;
	[SerializeField]
	private UILabel labelUseNum;
	[SerializeField]
	private UIViewItemSummary viewItemSummary;
	[SerializeField]
	private UILabel labelCurrentSkillLv;
	[SerializeField]
	private UILabel labelAfterSkillLv;
	[SerializeField]
	private UICompositeToggle cToggleSkillPowerCurrent;
	[SerializeField]
	private UICompositeToggle cToggleSkillPowerAfter;
	[SerializeField]
	private UILabel skillInvocateRateLabelCurrent;
	[SerializeField]
	private UILabel skillInvocateRateLabelAfter;
	[SerializeField]
	private UISprite spriteMiddleBg;

	[SerializeField] private UILabel labelSkillName;
	[SerializeField] private UILabel labelSkillDescription;

	// all of titles in exec button.
	private string __execTxt = string.Empty;

	// state of animation.
	[SerializeField] private UICanvasWidgetBase canvasAnim;

	public UITransition transitionParentUI;

	/// <summary>
	/// The state of skill which changed between current and after-the-using item.
	/// </summary>
	private enum ChangeAbility {
		Power = 0,
		InvocateRate = 1,
	}

	private ChangeAbility ability;

	/// <summary>
	/// Shows or hides the alert label and resizes the middle background to match, 392 with the
	/// alert and 362 without, so the panel never keeps space for a hidden alert.
	/// </summary>
	void SetupLabelAlert(bool isActive, string alertText)
	{
		if (!isActive)
		{
			labelAlertArmsEnhance.gameObject.SetActive(false);

			// bg resize.
			spriteMiddleBg.height = 362;
		}
		else
		{
			labelAlertArmsEnhance.gameObject.SetActive(true);
			labelAlertArmsEnhance.text = alertText;

			spriteMiddleBg.height = 392;
		}
	}

	/// <summary>
	/// Reads the skill-up target from smithWork.skillUpData, so that must be set before this dialog
	/// opens; the requirement lookup is for cardSkillLevel + 1.
	/// </summary>
	protected override IEnumerator Init()
	{
		this.canvasAnim.CanvasIn();
		// initialize exec-button-text.
		this.__execTxt = string.Empty;

		uUserStatusData status = (masterDataManager.Instance.UserStatus==null) ? null : masterDataManager.Instance.UserStatus.playerInfo;
		// Any null between UserStatus and playerInfo leaves status null, and reading gamemoney
		// from it then throws.
		userGameMoney = status.gamemoney;

		this.__execTxt = "強化する";

		// uUserCard.
		this.__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);
		// CardData.
		this.__cardData = masterDataManager.Instance.GetCardData(this.__userCard.cardId);

		// uAssetData.
		this._skillneedAssetList = masterDataManager.Instance.GetCardSkillNeedAssetList(this.__userCard.cardId, this.__userCard.cardSkillLevel + 1);

		this.confirmDialogString = "スキル強化します、よろしいですか？";
		this.labelTitle.text = "スキル強化";
		// category of use-item
		ItemData __itemData = masterDataManager.Instance.GetItemData(this._skillneedAssetList.itemList[0].data.ItemId);
		// Splitting on the category text keeps only what comes before it; if the title lacks that
		// text, words[0] is the whole title.
		string[] words = __itemData.ItemTitle.Split(new string[]{"スキル強化アイテム"}, System.StringSplitOptions.None);
		labelUseItemName.text = string.Format("{0}", words[0]);
		// Only the first required item is named and counted here, though CheckCanValue checks
		// every entry of itemList.
		labelUseNum.text = string.Format("×{0}", this._skillneedAssetList.itemList[0].num.ToString());
		// item-summary-view.
		viewItemSummary.ItemId = this._skillneedAssetList.itemList[0].data.ItemId;

		// Effect values are stored in hundredths of a percent, so 1500 becomes 15 after the
		// division below; the remainder is dropped.
		int _currentEffectValue = masterDataManager.Instance.GetCardSkillEffectValue(this.__userCard.cardSkillLevel, __cardData.CardSkillId);
		int _afterEffectValue = masterDataManager.Instance.GetCardSkillEffectValue(this.__userCard.cardSkillLevel + 1, __cardData.CardSkillId);
		// 1% : 100.
		_currentEffectValue /= 100;
		_afterEffectValue /= 100;

		// display cur-skill-level / next-skill-level.
		this.labelCurrentSkillLv.text = string.Format("{0}", this.__userCard.cardSkillLevel);
		this.labelAfterSkillLv.text = string.Format("{0}", this.__userCard.cardSkillLevel + 1);
		// check the state of skill level.
		masterDataManager.SKILL_SHOW_TYPE currentType = masterDataManager.Instance.GetCardDisplayPower(this.__userCard.cardSkillLevel, __cardData.CardSkillId);
		masterDataManager.SKILL_SHOW_TYPE nextType = masterDataManager.Instance.GetCardDisplayPower(this.__userCard.cardSkillLevel + 1, __cardData.CardSkillId);
		// If the displayed power tier stays the same from this level to the next, the visible
		// change is the invocation rate; otherwise it is the power.
		if (nextType == currentType)
		{
			ability = UIDialogSmithEnhanceSelectSkill.ChangeAbility.InvocateRate;
		}
		else
		{
			ability = UIDialogSmithEnhanceSelectSkill.ChangeAbility.Power;
		}

		// change of skill-state on UI desgin.
		// if skill-state is "None", deactivate it.
		if (currentType == masterDataManager.SKILL_SHOW_TYPE.NONE)
		{
			cToggleSkillPowerCurrent.gameObject.SetActive(false);
		}
		else
		{
			// The toggle index is one less than the show type because NONE is handled by hiding
			// the toggle; an enum value of 3 selects index 2.
			cToggleSkillPowerCurrent.indexValue = (int)currentType - 1;
		}
		// if skill-state is "None", deactivate it.
		if (nextType == masterDataManager.SKILL_SHOW_TYPE.NONE)
		{
			cToggleSkillPowerAfter.gameObject.SetActive(false);
		}
		else
		{
			cToggleSkillPowerAfter.indexValue = (int)nextType - 1;
		}

		// == Invocate-Rate exact value ==
		CardSkillData skillData = masterDataManager.Instance.GetCardSkillData(__cardData.CardSkillId);
		// The gap between base and max lot is spread over six steps with integer division: base
		// 300 and max 900 give 100 per level.
		int deltaLot = (skillData.MaxSkillLot - skillData.SkillLot) / 6;
		
		// Level 1 uses the base lot; each further level adds one step, so level 3 gives 300 + 100
		// * 2 = 500.
		int currentLot = skillData.SkillLot + deltaLot * (this.__userCard.cardSkillLevel - 1);
		int nextLot = currentLot;
		// Once the next level reaches LastSkillLevel, nextLot stays equal to currentLot and the
		// after-rate shows no rise.
		if (this.__userCard.cardSkillLevel + 1 < CardData.LastSkillLevel)
		{
			nextLot = skillData.SkillLot + deltaLot * (this.__userCard.cardSkillLevel);
		}
		// The lot is shown as an integer percent of CardSkillData.Lot, truncated.
		this.skillInvocateRateLabelCurrent.text = ((currentLot * 100) / (CardSkillData.Lot)).ToString() + "%";
		// big-value displayed to be style-colored.
		if (nextLot > currentLot)
		{
			// The NGUI color tag highlights the after-rate only when it actually rises.
			this.skillInvocateRateLabelAfter.text = "[00ffff]" + ((nextLot * 100) / (CardSkillData.Lot)).ToString() + "%[-]";
		}
		else
		{
			this.skillInvocateRateLabelAfter.text = ((nextLot * 100) / (CardSkillData.Lot)).ToString() + "%";
		}

		// assign the summary of skill-content.
		if (labelSkillName)
		{
			labelSkillName.text = skillData.CardSkillName;
		}
		if (labelSkillDescription)
		{
			labelSkillDescription.text = skillData.CardSkillDetail;
		}

		// Fusion SBS view.
		if (viewSimulation)
		{
			viewSimulation.ApplyParam();
		}

		// check can-execute of enchance, and update text of button.
		this.CheckCanValue();

		// update exec-button title.
		this.execButtonTitle.text = this.__execTxt;

		yield return null;
	}

	/// <summary>
	/// Sets execAlertMsg and the exec button state; an item shortfall is found first, but the money
	/// check decides which alert is shown.
	/// </summary>
	public void CheckCanValue()
	{
		bool isItemOk = true;
		this.execAlertMsg = string.Empty;
		for (int i = 0; i < this._skillneedAssetList.itemList.Count; ++i)
		{
			uUserItemListData __useritem = masterDataManager.Instance.GetUserItem(this._skillneedAssetList.itemList[i].data.ItemId);
			// An item the user does not own counts as a shortfall, the same as owning too few.
			if (__useritem)
			{
				if (this._skillneedAssetList.itemList[i].num > __useritem.itemLife)
				{
					this.execAlertMsg = "スキル強化アイテムが不足しています";
					isItemOk = false;
					break;
				}
			}
			else
			{
				this.execAlertMsg = "スキル強化アイテムが不足しています";
				isItemOk = false;
				break;
			}
		}
		
		// check that can-exce by owned-gamemoney.
		if (viewSimulation.gameMoney < viewSimulation.RequiredMoney)
		{
			this.toggleExecbutton.booleanValue = false;
			this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;

			// The item alert, when set, takes priority over the money alert.
			if (this.execAlertMsg == string.Empty)
			{
				this.execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP");
			}
			SetupLabelAlert(true, "[ff3366]"+this.execAlertMsg);
		}
		else
		{
			this.toggleExecbutton.booleanValue = true;
			this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;

			// The alert is cleared first, then shown again below if items are short, so both
			// branches end in a consistent state.
			SetupLabelAlert(false,"スキル強化してもよろしいですか？");

			// alert for exce limit by "execAlertMsg".
			if (!isItemOk)
			{
				this.toggleExecbutton.booleanValue = false;
				this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;

				SetupLabelAlert(true, execAlertMsg);
			}
			else
			{
				this.toggleExecbutton.booleanValue = true;
				this.buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
			}
		}
		this.buttonExecEnhance.ApplyAnimPreset();
		// update exec-button title.
		this.execButtonTitle.text = this.__execTxt;
	}
	
	// call after popuped ui event.
	protected override void OnShown()
	{
		base.OnShown();

		// Start animation of some components as deco.
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		// initializing border opacity.
		yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeIn(false));
		yield return new WaitForSeconds(0.4f);
	}

	// Command click-event of enhance by skill upper.
	private void OnClick_ExecEnhance(UIButtonTween _v)
	{
		// Both buttons are disabled while the request is pending so it cannot be sent twice; they
		// are turned back on on the rejected path below and when the request fails.
		UISupporter.SetEnableButtonTween(this.buttonExecEnhance, false);
		UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, false);
		masterDataManager.AnimationBlacksmithData.CardId = this.__userCard.cardId;

		UICompositeToggle boolToggle = _v.GetComponent<UICompositeToggle>();
		// The toggle set in CheckCanValue decides whether the request is sent or only the stored
		// alert is shown.
		if (!boolToggle.booleanValue)
		{
			UIDialogMsg.ShowDialog(string.Empty, execAlertMsg, UIDialog.CommandType.OK, 
			(int _rv)=>
			{
			});
			UISupporter.SetEnableButtonTween(this.buttonExecEnhance, true);
			UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, true);
		}
		else
		{
			// Network.
			ExecSkillEnganceOrLimitBreak();
		}
	}

	// Exce the skill-limitbreak or enhance.
	private void ExecSkillEnganceOrLimitBreak()
	{
		// store for marking after_result.
		masterDataManager.smithWork.skillUpData.BeforeUserCard = (uUserCard)this.__userCard.Clone();

		List<APIRequestBase> list = new List<APIRequestBase>();
		APIRequestCardSkillFusion fusionRequest = new APIRequestCardSkillFusion();
		fusionRequest.baseCard = this.__userCard.userCardId;
		// Asks for exactly one level above the current one.
		fusionRequest.selectSkillLevel = this.__userCard.cardSkillLevel + 1;
		list.Add(fusionRequest);

		// Update with user-status.
		list.Add(new APIRequestUserStatus());
		
		APIAgent.Instance.Access(
			list,
			(APIResponseCardSkillFusion res) => {
				this.OnSuccess_CommandEnhance();
			},
			(APIError e) => {
				this.OnFailed_CommandEnhance();
			});
		
	}

	private void OnSuccess_CommandEnhance()
	{
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () => {
				RsGUIManager.ReqScreen(
					"UIScreenSmithCommonEnhanceEffect", // インストール可能な画面名
					true,
					false,	// 前の画面をhideするか
					false,	// 前の画面をdesotoryするか
					(UIScreenSmithCommonEnhanceEffect screen) => {
					});
		});
	}

	// In the case of network-process is aborted or failed.
	private void OnFailed_CommandEnhance()
	{
		// The API layer has already shown the error; let the user retry or cancel.
		UISupporter.SetEnableButtonTween(this.buttonExecEnhance, true);
		UISupporter.SetEnableButtonTween(this.buttonExecEnhanceCancel, true);
	}

	// Closing the selected-skill-upper ui.
	void OnClick_Cancell()
	{
		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Enhance;
		this.OnClick_BackButton();
	}

}
