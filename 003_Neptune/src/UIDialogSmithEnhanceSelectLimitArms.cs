/*
 * Shows a confirmation dialog for raising a card's evolution step, either by spending a matching
 * card or by spending items, and sends the request once the player confirms. Init reads the
 * pending request from masterDataManager.smithWork.limitBreakData and fills the card views and
 * level labels. It also lights the step effect sprites and, on the item path, creates one icon per
 * needed item. CheckCanValue then compares money and item stock against the requirement and sets
 * the exec toggle and alert text. OnClick_ExecEnhance reads that toggle to either show the alert
 * or send one batched evolution request, and a successful request fades to the effect screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogSmithEnhanceSelectLimitArms : UIDialog
{
	#region ShowConfirmDialog
	public System.Collections.Generic.List<EventDelegate> OnValueChanged = new System.Collections.Generic.List<EventDelegate>();
	#endregion	

	/// <summary>
	/// Always returns the serialized viewSimulationLimitBreak, so the money check in CheckCanValue
	/// reads that inspector field.
	/// </summary>
	private UIViewEnhanceSimulationSummary viewSimulation { get
		{
			return viewSimulationLimitBreak;
		}
	}

	public UIButtonTween buttonExecEnhance;
	public UIButtonTween buttonExecEnhanceCancel;

	[SerializeField]
	private UILabel labelTitle;

	[SerializeField]
	private UILabel execButtonTitle;

	public UICompositeToggle toggleExecbutton;

	[SerializeField]
	private UIViewEnhanceSimulationSummary viewSimulationLimitBreak;

	[SerializeField]
	private UnityEngine.GameObject ObjBlack;

	public uUserCard __userCard;
	public CardData __cardData;

	/// <summary>
	/// Filled only on the item path of Init, and CheckCanValue iterates it only when the type is
	/// ByItem, so the card path never reads it.
	/// </summary>
	private uAssetData _evolutionNeedAssetList;

	private System.Collections.Generic.List<uUserCard> userCardList;

	[SerializeField]
	private UILabel labelAlertArmsEnhance;

	private int userGameMoney;

	private string confirmDialogString;

	private string __execTxt = string.Empty;

	public UITransition transitionParentUI;

	/// <summary>
	/// When isActive is false the label is hidden; when it is true only the text changes and the
	/// label's visibility is left as it is. The table is flagged for repositioning even when the
	/// label is absent.
	/// </summary>
	private void SetupLabelAlert(bool isActive, string alertText)
	{
		if (labelAlertArmsEnhance != null)
		{
			if (isActive == false)
			{
				labelAlertArmsEnhance.gameObject.SetActive(false);
			}
			else
			{
				labelAlertArmsEnhance.text = alertText;
			}
		}
		tableWindow.repositionNow = true;
	}

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UIViewCardSummary viewTargetCard;
	[SerializeField]
	private UIViewCardSummary viewBaseCard;

	[SerializeField] private List<UnityEngine.GameObject> LimitEffectSpriteList;

	[SerializeField]
	private UITable tableWindow;

	[SerializeField]
	private UILabel labelEnhanceAlert;

	[SerializeField]
	private UIWidget widgetLvAfter;

	[SerializeField]
	private UILabel labelAfterLv;
	[SerializeField]
	private UILabel labelAfterMaxLv;

	[SerializeField]
	private UISprite spriteBaseBg;

	[SerializeField]
	private UILabel labelFullmoonAlert;
	[SerializeField]
	private UISprite spriteItemInner;
	[SerializeField]
	private UIGrid gridIcon;

	/// <summary>
	/// Set in Init when the material card's level is higher than the base card's level, the same
	/// case that shows the after-level widget.
	/// </summary>
	private bool isChangeBaseCard;

	protected override System.Collections.IEnumerator Init()
	{
		canvasAnim.CanvasIn();
		__execTxt = string.Empty;
		uUserStatusData status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
		userGameMoney = status.gamemoney;
		// This text is written to execButtonTitle at the end of Init and again by every
		// CheckCanValue call.
		__execTxt = "限界突破する";

		__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);
		__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);

		confirmDialogString = "限界突破します、よろしいですか？";

		if (this.userCardList != null)
		{
			this.userCardList.Clear();
		}

		userCardList = masterDataManager.Instance.GetUserCardListSeries(__userCard);

		int __baseSeriesId = __cardData.CardSeriesId;
		// Keeps cards of the base card's series but drops the base card itself by userCardId. For
		// example, base id 7 in series 3 keeps every other series-3 card.
		userCardList = userCardList.FindAll((x) =>
		{
			return masterDataManager.Instance.GetCardData(x.cardId).CardSeriesId == __baseSeriesId && x.userCardId != masterDataManager.smithWork.limitBreakData.userCardId;
		});

		CardData _nextEvolutionCard = null;
		if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard)
		{
			// The card path reads only the first material id, so the material list must hold at
			// least one entry.
			viewTargetCard.UserCardId = masterDataManager.smithWork.limitBreakData.materialUserCardIdList[0];

			viewBaseCard.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
				
			labelTitle.text = "同武具限界突破確認";
			int userCardId = masterDataManager.smithWork.limitBreakData.materialUserCardIdList[0];
			uUserCard userCard = masterDataManager.Instance.GetUserCard(userCardId);
			CardData data = masterDataManager.Instance.GetCardData(userCard.cardId);
			int upRank = data.EvolutionStep;
			int targetCardLv = userCard.level;
			// The after-level widget appears only when the material is strictly higher. For
			// example, base 20 and material 35 shows 35, while equal levels hide the widget.
			if (__userCard.level < targetCardLv)
			{
				widgetLvAfter.gameObject.SetActive(true);
				labelAfterLv.text = string.Format("{0}", targetCardLv);
				isChangeBaseCard = true;
			}
			else 
			{
				widgetLvAfter.gameObject.SetActive(false);
			}

			// The material's step is added to the base step and capped at LastEvolutionStep. For
			// example, base 2, material 3 and last 4 gives 5, capped to 4, which shows the alert
			// and sets the background height to 250.
			int nextLimitNum = __cardData.EvolutionStep + upRank;
			if (nextLimitNum > __cardData.LastEvolutionStep)
			{
				nextLimitNum = __cardData.LastEvolutionStep;
			}

			if (nextLimitNum >= __cardData.LastEvolutionStep) 
			{
				labelEnhanceAlert.gameObject.SetActive(true);
				spriteBaseBg.height = 250;
			}
			else 
			{
				labelEnhanceAlert.gameObject.SetActive(false);
				spriteBaseBg.height = 210;
			}
			tableWindow.repositionNow = true;

			// Lights sprite indices from step-1 to step+additional-2. For example, step 2 with
			// additional 2 runs i=2,3 and lights indices 1 and 2. The i=0 pass is skipped by the
			// check below.
			for (int i = __cardData.EvolutionStep; i < __cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep ;++i)
			{
				if ((i - 1) >= 0) 
				{
					LimitEffectSpriteList[(i - 1)].SetActive(true);
				}
			}

			int __additionalEvolutionStep = __cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep;
			// The looked-up card uses the request's additionalEvolutionStep, not the capped
			// nextLimitNum computed above.
			_nextEvolutionCard = masterDataManager.Instance.GetCardDataEvolution(__cardData.CardSeriesId, __additionalEvolutionStep);

			labelAfterMaxLv.text = string.Format("{0}", _nextEvolutionCard.MaxLevel);
		}
		else
		{

			labelTitle.text = "フルムーン限界突破確認";

			viewBaseCard.UserCardId = masterDataManager.smithWork.limitBreakData.userCardId;

			// The index works out to step-1, clamped at 0. Steps 0 and 1 both light index 0, and
			// step 3 lights index 2.
			int _targetListInt = (__cardData.EvolutionStep + 1) - 2;
			if (_targetListInt < 0) 
			{
				_targetListInt = 0;
			}
			LimitEffectSpriteList[_targetListInt].SetActive(true);

			int __additionalEvolutionStep = __cardData.EvolutionStep + 1;
			_nextEvolutionCard = masterDataManager.Instance.GetCardDataEvolution(__cardData.CardSeriesId, __additionalEvolutionStep);

			labelAfterMaxLv.text = string.Format("{0}", _nextEvolutionCard.MaxLevel);

			// The alert and the taller background appear when the resulting card is at its final
			// step.
			if (_nextEvolutionCard.EvolutionStep == _nextEvolutionCard.LastEvolutionStep) 
			{
				labelEnhanceAlert.gameObject.SetActive(true);
				spriteBaseBg.height = 250;
			}
			else 
			{
				labelEnhanceAlert.gameObject.SetActive(false);
				spriteBaseBg.height = 210;
			}
			tableWindow.repositionNow = true;

			LogHelper.Log("========おそらく");
			// Items needed to reach the next step, looked up by the card's cardId.
			this._evolutionNeedAssetList = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item, __userCard.cardId, __cardData.EvolutionStep + 1);

			for (int i = 0; i < _evolutionNeedAssetList.itemList.Count; ++i)
			{
				LogHelper.Log("========ここ");
				// Entries needing zero get no icon, but they stay in the list that CheckCanValue
				// walks.
				if (_evolutionNeedAssetList.itemList[i].num > 0)
				{
					UIPartsEnhanceSelectLimitItem _icon = RsGUIManager.CreateUI<UIPartsEnhanceSelectLimitItem>("UIPartsEnhanceSelectLimitItem", this.gridIcon.gameObject, true);

					_icon.ItemId = this._evolutionNeedAssetList.itemList[i].data.ItemId;
					_icon.DispNumMax = this._evolutionNeedAssetList.itemList[i].data.itemLifeMaxView;
					_icon.UseItemNum = this._evolutionNeedAssetList.itemList[i].num;
				}
			}

			gridIcon.repositionNow = true;

		}
		// A Unity object converts to false when it is unassigned or destroyed. ApplyParam runs
		// before CheckCanValue, which reads the simulation's gameMoney and RequiredMoney.
		if (viewSimulation)
		{
			viewSimulation.ApplyParam();
		}


		CheckCanValue();
		
		if(execButtonTitle != null)
		{
			execButtonTitle.text = __execTxt;
		}

		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The intro animation starts only after the base OnShown has run.
		RsUtil.StartCoroutineSafe (this, StartInitAnim ());
	}

	private IEnumerator StartInitAnim()
	{
		checkSubTutorial ();
		// Waits for the canvas fade to finish, then waits 0.4 seconds more.
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		yield return new WaitForSeconds(0.4f);
	}

	private void checkSubTutorial()
	{
	}

	/// <summary>
	/// Holds the last reason set by CheckCanValue. OnClick_ExecEnhance shows it when the toggle is
	/// off.
	/// </summary>
	public string execAlertMsg = string.Empty;

	/// <summary>
	/// foundLack stays true while every item is covered. The money check is tested first, so when
	/// both money and items are short the money message replaces the item message.
	/// </summary>
	public void CheckCanValue()
	{
		bool foundLack = true;
		execAlertMsg = string.Empty;
		if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem)
		{
			for (int i = 0; i < this._evolutionNeedAssetList.itemList.Count; ++i)
			{
				uUserItemListData item = masterDataManager.Instance.GetUserItem(this._evolutionNeedAssetList.itemList[i].data.ItemId);
				// A missing stock entry counts as lacking when any unit is needed, the same as too few items.
				if (item)
				{
					// An item passes when the need is at most the stock. For example, need 3 with
					// itemLife 3 passes and need 4 fails. The loop stops at the first short item.
					if (this._evolutionNeedAssetList.itemList[i].num <= item.itemLife)
					{
						continue;
					}
					else 
					{
						execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_EVO_ITEM_EMP");
						foundLack = false;
						break;
					}
				}
				else if (this._evolutionNeedAssetList.itemList[i].num > 0)
				{
					execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_EVO_ITEM_EMP");
					foundLack = false;
					break;
				}
			}
		}

		if (viewSimulation.gameMoney < viewSimulation.RequiredMoney)
		{
			toggleExecbutton.booleanValue = false;
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
			execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_EVOEXE_MANA_EMP");
			SetupLabelAlert(true, execAlertMsg);
		}
		else if (foundLack == false)
		{
			toggleExecbutton.booleanValue = false;
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
			// An item shortage is shown on labelFullmoonAlert with a colour prefix. The arms alert
			// label is hidden and the inner sprite is enlarged to 390.
			labelFullmoonAlert.text = "[ff3366]" + execAlertMsg;
			if (labelAlertArmsEnhance != null) 
			{
				labelAlertArmsEnhance.gameObject.SetActive(false);
			}
			labelFullmoonAlert.gameObject.SetActive(true);
			if (spriteItemInner) 
			{
				spriteItemInner.height = 390;
			}
			tableWindow.repositionNow = true;
		}
		else
		{
			toggleExecbutton.booleanValue = true;
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
			SetupLabelAlert(false, string.Empty);
		}

		// Applied after the branches so the chosen preset takes effect in every case.
		buttonExecEnhance.ApplyAnimPreset();

		if (execButtonTitle != null)
		{
			execButtonTitle.text = __execTxt;
		}
	}


	#region
	private void OnClick_ExecEnhance(UIButtonTween _v) 
	{
		// Both buttons are locked first so a double tap cannot send two requests. They are
		// re-enabled on the alert path and when the request fails.
		UISupporter.SetEnableButtonTween(buttonExecEnhance, false);
		UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, false);
		masterDataManager.AnimationBlacksmithData.CardId = __userCard.cardId;
		// Reads the UICompositeToggle on the clicked button. When it is off, an OK dialog with a
		// no-op callback shows execAlertMsg, and no request is sent.
		if (_v.GetComponent<UICompositeToggle>().booleanValue == false)
		{
			UIDialogMsg.ShowDialog(string.Empty, execAlertMsg, CommandType.OK, (x) =>
				{
					return;
				});
			UISupporter.SetEnableButtonTween(buttonExecEnhance, true);
			UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, true);
		}
		else
		{
			ExecSkillEnganceOrLimitBreak();
		}
	}

	private void ExecSkillEnganceOrLimitBreak()
	{
		APIAccessParameter param = new APIAccessParameter();

		masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;

		// The clone is stored on smithWork before the request goes out, so it reflects the card as
		// it was before the change.
		masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)this.__userCard.Clone();

		List<APIRequestBase> reqArray = new List<APIRequestBase>();

		APIRequestCardItemEvolution card = new APIRequestCardItemEvolution();

		//ベースカードのユーザーＩＤ
		card.baseCard = this.__userCard.userCardId;

		// Always requests the step right after the current one, on both the card and item paths.
		card.selectEvolutionStep = this.__cardData.EvolutionStep + 1;

		reqArray.Add(card);
		reqArray.Add(new APIRequestUserStatus());
		reqArray.Add(new APIRequestMissionNormalClearCount());
		reqArray.Add(new APIRequestItemList());
		
		reqArray.Add(new APIRequestCardList());
		reqArray.Add(new APIRequestCardDeckList());

		// All six requests go in one Access call. The success callback ignores the response, and
		// either outcome goes to a handler below.
		APIAgent.Instance.Access<uCardItemEvolution>(reqArray, (res) =>
			{
				OnSuccess_CommandEnhance();
			}, (e) =>
			{
				//失敗
				OnFailed_CommandEnhance();
			}, false, false, false, false, -1, -1, 0f, false);
	}

	private void OnSuccess_CommandEnhance()
	{
		// The effect screen is requested only after the fade to black completes, and its setup
		// callback does nothing.
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () =>
			{
				Action<UIScreenSmithCommonEnhanceEffect> abtn = (screen) =>
				{//次の演出画面
				};
				RsGUIManager.ReqScreen<UIScreenSmithCommonEnhanceEffect>("UIScreenSmithCommonEnhanceEffect", true, false, false, abtn);
			}, false);
	}

	/// <summary>
	/// A failure stays on this dialog and turns the buttons back on.
	/// </summary>
	private void OnFailed_CommandEnhance()
	{
		UISupporter.SetEnableButtonTween(buttonExecEnhance, true);
		UISupporter.SetEnableButtonTween(buttonExecEnhanceCancel, true);
	}
	#endregion

	#region イベント処理

	private void OnClick_Cancell()
	{	
		// Cancelling uses the base dialog's back handling.
		base.OnClick_BackButton();
	}
	#endregion

}
