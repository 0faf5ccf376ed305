/*
 * Lets the player set up one smith operation on a card (level enhance, skill enhance, or limit
 * break by item or by material card), shows its material icons and cost simulation, and sends the
 * matching API request. Init reads masterDataManager.CurrentCardInventoryType, loads the user card
 * and its master data, fills the material grid and sets the texts; CheckCanValue then enables or
 * locks the add, sub, max and execute buttons from levels, owned items and the simulation's money
 * values. For level enhance, the add, sub and max handlers write AdditionalLevel into the shared
 * smithWork.enhanceData, push it to the simulation view and re-run CheckCanValue. Every successful
 * request fades out and opens the common enhance effect screen.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Global = StaticConstants;
using CriWare;

public class UIDialogSmithEnhanceSelectLimitItem : UIDialog
{
	/// <summary>
	/// Selects which root view, material grid and simulation view the dialog uses; MODE_MAX is the
	/// count that SetupRootObject loops up to.
	/// </summary>
	public enum MODE
	{
		MODE_LIMIT_BREAK,
		MODE_ARMS_ENHANCE,
		MODE_SKILL_ENHANCE,
		MODE_MAX,
	}

	/// <summary>
	/// Only read in this class, by GetRootObject, gridIcon, viewSimulation and SetupLabelAlert;
	/// Init's SetupRootObject uses it to pick the visible view.
	/// </summary>
	public MODE					mode;


	[SerializeField]
	private UIPartsSmithEnhanceSelectLimitBreak	uiPartsLimitBreak;		// 武具限界突破
	[SerializeField]
	private GameObject					rootObjectArmsEnhance;		// 武具強化
	public UIButtonTween				buttonExecEnhance;
	[SerializeField]
	private UIWidget					anchorEmpty;

	[SerializeField]
	private UILabel						labelTitle;                // タイトルテキスト
	[SerializeField]
	private UILabel						execButtonTitle;                // 実行ボタンのテキスト

	public UICompositeToggle			toggleExecbutton;
	public UICompactToggle				toggleAddbutton;
	public UICompactToggle				toggleSubbutton;
	[SerializeField]
	private UIGrid						gridIconLimitBreak;			// 限界突破の素材アイコング
	[SerializeField]
	private UIGrid						gridIconSkillEnhance;		// 武具スキル強化の素材アイコング

	[SerializeField]
	private UIViewEnhanceSimulationSummary	viewSimulationLimitBreak;
	[SerializeField]
	private UIViewEnhanceSimulationSummary	viewSimulationArmsEnhance;
	[SerializeField]
	private UIViewEnhanceSimulationSummary	viewSimulationSkillEnhance;


	/// <summary>
	/// Loaded in Init from the card id stored in the smithWork data for the current process type.
	/// </summary>
	public uUserCard					__userCard;
	/// <summary>
	/// Not loaded in the SkillEnhance branch of Init, so only the Enhance and limit break paths
	/// read it.
	/// </summary>
	public CardData						__cardData;
	/// <summary>
	/// Materials needed for the next skill level; CheckCanValue checks them against owned items in
	/// SkillEnhance.
	/// </summary>
	private uAssetData					_skillneedAssetList;
	/// <summary>
	/// Filled only for item-based limit break, with the materials for the card's current
	/// EvolutionStep.
	/// </summary>
	private uAssetData					_evolutionNeedAssetList;
	/// <summary>
	/// Executed after each change made by the add, sub and max handlers.
	/// </summary>
	public List<EventDelegate>			OnValueChanged = new List<EventDelegate>();
	/// <summary>
	/// Reset at the start of each CheckCanValue; OnClick_ExecEnhance shows it when the execute
	/// toggle is off.
	/// </summary>
	public string						execAlertMsg = string.Empty;

	/// <summary>
	/// Cards of the same series as the base card, with the base card itself filtered out.
	/// </summary>
	private List<uUserCard>				userCardList;

	[SerializeField]
	private UILabel						labelAlertArmsEnhance;
	[SerializeField]
	private UIPanel						panelGridLimit;
	/// <summary>
	/// Money snapshot taken in Init; OnClick_MaxMana compares level costs against this value, not a
	/// fresh one.
	/// </summary>
	private int							userGameMoney;
	[SerializeField]
	private UILabel						labelAdditionalLevel;
	[SerializeField]
	private UILabel						labelMaxMana;

	public UICompactToggle				toggleMaxbutton;
	/// <summary>
	/// True means the Max button picks the highest affordable level; false means it resets the
	/// added level to 0.
	/// </summary>
	private bool						_isTriggerMaxLv  = true;

	[SerializeField]
	private UIPanel						MainPanel;
	[SerializeField]
	private UIPanel						ResultPanel;
	private UIPartsSmithCommonResult	resultView;
	private string						confirmDialogString;
	private string						__execTxt = string.Empty;



	/// <summary>
	/// Gives null for MODE_SKILL_ENHANCE and MODE_MAX, which have no root object of their own.
	/// </summary>
	private GameObject GetRootObject(MODE _mode)
	{
		switch (_mode)
		{
			case MODE.MODE_LIMIT_BREAK:
				return uiPartsLimitBreak.gameObject;
			case MODE.MODE_ARMS_ENHANCE:
				return rootObjectArmsEnhance;
		}
		return null;
	}

	/// <summary>
	/// メインのモードに対応するビューだけをアクティブにします
	/// </summary>
	private void SetupRootObject()
	{
		// GetRootObject returns null for MODE_SKILL_ENHANCE, so modes without a root object are
		// skipped.
		for (int i = 0; i < (int)MODE.MODE_MAX; ++i)
		{
			GameObject rootObject = GetRootObject((MODE)i);
			bool active = false;

			if (i == (int)mode)
				active = true;

			if (rootObject != null)
				rootObject.SetActive(active);
		}
	}
	/// <summary>
	/// Null in MODE_ARMS_ENHANCE; only limit break and skill enhance have a material icon grid.
	/// </summary>
	private UIGrid gridIcon
	{
		get
		{
			switch (mode)
			{
				case MODE.MODE_LIMIT_BREAK:
					return gridIconLimitBreak;
				case MODE.MODE_SKILL_ENHANCE:
					return gridIconSkillEnhance;
			}

			return null;
		}
	}

	/// <summary>
	/// メインのモードに対応するシミュレーションビューを返します
	/// </summary>
	private UIViewEnhanceSimulationSummary viewSimulation
	{
		get
		{
			switch (mode)
			{
				case MODE.MODE_LIMIT_BREAK:
					return viewSimulationLimitBreak;
				case MODE.MODE_ARMS_ENHANCE:
					return viewSimulationArmsEnhance;
				case MODE.MODE_SKILL_ENHANCE:
					return viewSimulationSkillEnhance;
			}

			return null;
		}
	}
	/// <summary>
	/// In limit break the alert goes to the parts view and anchorEmpty moves to y -200 when shown
	/// or -170 when hidden; in arms enhance anchorEmpty goes to -240 either way; skill enhance
	/// changes nothing here.
	/// </summary>
	private void SetupLabelAlert(bool isActive, string text)
	{
		switch (mode)
		{
			case MODE.MODE_LIMIT_BREAK:
				uiPartsLimitBreak.SetupLabelAlert(isActive, text);
				if (isActive)
				{
					RsUtil.SetLocalPos(anchorEmpty.gameObject.transform, null, -200f, null);
				}
				else
				{
					RsUtil.SetLocalPos(anchorEmpty.gameObject.transform, null, -170f, null);
				}
				break;
			case MODE.MODE_ARMS_ENHANCE:
				labelAlertArmsEnhance.gameObject.SetActive(isActive);
				labelAlertArmsEnhance.text = text;

				RsUtil.SetLocalPos(anchorEmpty.gameObject.transform, null, -240f, null);
				break;
		}
	}

	/// <summary>
	/// The setter also swaps the max button label between the max-level text and the reset-to-0
	/// text.
	/// </summary>
	private bool isTriggerMaxLv
	{
		get { return _isTriggerMaxLv; }
		set
		{
			if(value)
			{
				if(labelMaxMana)
					labelMaxMana.text = "最大レベル";
			}
			else
			{
				if(labelMaxMana)
					labelMaxMana.text = "0に戻す";
			}
			_isTriggerMaxLv = value;
		}
	}

	// 長押し
	private bool isLongPressTime = false;
	private System.DateTime startTime;
	[SerializeField]
	UICanvasWidgetBase canvasAnim;

	/// <summary>
	/// While a long press is held, moves startTime forward each time 100 ms have passed since it.
	/// </summary>
	private void Update()
	{
		if (isLongPressTime)
		{
			if (DateTime.Now > startTime.AddMilliseconds(100))
			{
				startTime = DateTime.Now;
			}
		}
	}


	/// <summary>
	/// Runs in order: show canvas, activate the mode's view, read money, set up data for the
	/// process type, apply the simulation, lock buttons, then set the execute text after two
	/// frames.
	/// </summary>
	protected override IEnumerator Init()
	{
		canvasAnim.CanvasIn();
		SetupRootObject();
		__execTxt = string.Empty;

		uUserStatusData status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;
		// Kept for OnClick_MaxMana's affordability loop.
		userGameMoney = status.gamemoney;

		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				__execTxt = "強化する";
				confirmDialogString = "強化します、よろしいですか？";

				// Enhance: the added level starts at 0, and the label and simulation view are set
				// to match.
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.enhanceData.userCardId);																			// IDで武具を取得
				__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);																// 武具に対応したマスターデータを取得

				labelTitle.text = "強化レベルを選択してください";
				masterDataManager.smithWork.enhanceData.AdditionalLevel = 0;
				labelAdditionalLevel.text = String.Empty + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();// 初期値代入
				if (viewSimulation)	viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;	// 下の view の値も更新
				// Cost of just one more level; if even that is unaffordable, the Max button is
				// turned off and stops taking clicks.
				int RequiredMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(__userCard, __userCard.level + 1);
				if (status.gamemoney < RequiredMoney)
				{
					toggleMaxbutton.actived = false;
					toggleMaxbutton.GetComponent<Collider>().enabled = false;
				}
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				__execTxt = "強化する";
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.skillUpData.userCardId);							// IDで武具を取得
				_skillneedAssetList = masterDataManager.Instance.GetCardSkillNeedAssetList(__userCard.cardId, __userCard.cardSkillLevel + 1);			// 素材アイテムを取得

				confirmDialogString = "スキル強化します、よろしいですか？";
				labelTitle.text = "スキル強化します";

				if (gridIcon == null)
				{
					LogHelper.LogError("gridIcon is null!!! : " + mode);
				}


				// One icon per required material, showing the amount to use rather than the amount
				// owned.
				for (int i = 0; i < _skillneedAssetList.itemList.Count; i++)
				{
					var _icon = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockSummary", gridIcon.gameObject);
					_icon.isOwnedLabel = false;
					_icon.isUseLabel = true;
					_icon.ItemId = _skillneedAssetList.itemList[i].data.ItemId;
					_icon.gameObject.SetActive(true);
					_icon.name = "item" + i + "(" + _icon.ItemId + ")";
					_icon.DispNumMax = _skillneedAssetList.itemList[i].data.itemLifeMaxView;
					_icon.UseItemNum = _skillneedAssetList.itemList[i].num;
				}
				// Lays out the icons just added to the grid.
				gridIcon.repositionNow = true;
				break;
			case masterDataManager.ProcessType.LimitBreak:
			case masterDataManager.ProcessType.LimitBreakMaterial:
				__execTxt = "限界突破する";
				__userCard = masterDataManager.Instance.GetUserCard(masterDataManager.smithWork.limitBreakData.userCardId);											// IDで武具を取得
				__cardData = masterDataManager.Instance.GetCardData(__userCard.cardId);																// 武具に対応したマスターデータを取得
				confirmDialogString = "限界突破します、よろしいですか？";

				if (userCardList != null)
					userCardList.Clear();
				// Any previous list is cleared first, then replaced with the series list for the
				// base card.
				userCardList = masterDataManager.Instance.GetUserCardListSeries(__userCard);

				int __baseSeriesId = __cardData.CardSeriesId;
				// Keeps cards whose master data has the same CardSeriesId and drops the base card,
				// matched by userCardId.
				userCardList = userCardList.FindAll(delegate(uUserCard x)
				{
					return masterDataManager.Instance.GetCardData(x.cardId).CardSeriesId == __baseSeriesId
						&& x.userCardId != masterDataManager.smithWork.limitBreakData.userCardId;
				});

				if (gridIcon == null)
				{
					LogHelper.LogError("gridIcon is null!!! : " + mode);
				}

				// Card-based limit break: the grid sits at y 0 and gets one card icon per selected
				// material card id.
				if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard)
				{
					RsUtil.SetLocalPos(panelGridLimit.gameObject.transform, null, 0f, null);

					labelTitle.text = "同武具限界突破";
					int upRank = 0;
					for (int i = 0; i < masterDataManager.smithWork.limitBreakData.materialUserCardIdList.Count; i++)
					{
						var _icon = RsGUIManager.CreateUI<UIPartsCardIcon>("UIPartsCardIcon", gridIcon.gameObject);
						_icon.IsLabel = false;
						_icon.UserCardId = masterDataManager.smithWork.limitBreakData.materialUserCardIdList[i];

						uUserCard userCard = masterDataManager.Instance.GetUserCard(_icon.UserCardId);
						CardData data = masterDataManager.Instance.GetCardData(userCard.cardId);
						upRank += data.EvolutionStep;

					}
				}
				else
				{
					// Item-based limit break: the grid sits at y 17 and shows the items needed for
					// the card's current EvolutionStep.
					RsUtil.SetLocalPos(panelGridLimit.gameObject.transform, null, 17f, null);

					labelTitle.text = "フルムーン限界突破";
					_evolutionNeedAssetList = masterDataManager.Instance.GetCardEvolutionNeedAssetList(CardEvolutionNeedAssetData.eEvolutionType.Item, __userCard.cardId, __cardData.EvolutionStep);
					for (int i = 0; i < _evolutionNeedAssetList.itemList.Count; i++)
					{
						var _icon = RsGUIManager.CreateUI<UIPartsItemIconBlockSummary>("UIPartsItemIconBlockSummary", gridIcon.gameObject);
						_icon.isOwnedLabel = false;
						_icon.isUseLabel = true;
						_icon.ItemId = _evolutionNeedAssetList.itemList[i].data.ItemId;
						_icon.gameObject.SetActive(true);
						_icon.name = "item" + i + "(" + _icon.ItemId + ")";
						_icon.DispNumMax = _evolutionNeedAssetList.itemList[i].data.itemLifeMaxView;
						_icon.UseItemNum = _evolutionNeedAssetList.itemList[i].num;
					}
				}
				break;
		}


		// 初期値でシミュレーションを表示
		if (viewSimulation)	viewSimulation.ApplyParam();
		
		// 実行ボタンのロック
		CheckCanValue();

		yield return null;

		yield return null;
		// Set after two frames have passed; CheckCanValue also sets this text each time it runs.
		execButtonTitle.text = __execTxt;
	}

	/// <summary>
	/// Starts the intro fade once the dialog is shown.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/// <summary>
	/// Fades the canvas in, then waits 0.4 seconds before the coroutine ends.
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		checkSubTutorial();
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		yield return new WaitForSeconds(0.4f);
	}

	private void checkSubTutorial()
	{
	}

	// 実行ボタンのロック
	public void CheckCanValue()
	{
		bool flg = true;							//get item flg
		execAlertMsg = string.Empty;

		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				// Add locks once the card's level plus the added level reaches MaxLevel; with
				// level 10, MaxLevel 15 and 5 added, 15 <= 15 locks it.
				if (__cardData.MaxLevel <= masterDataManager.smithWork.enhanceData.AdditionalLevel + __userCard.level)
				{
					toggleAddbutton.Deactive();
					toggleAddbutton.GetComponent<Collider>().enabled = false;
				}else{
					toggleAddbutton.Active();
					toggleAddbutton.GetComponent<Collider>().enabled = true;
				}
				//--------------------
				if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
				{
					toggleSubbutton.Deactive();
					toggleSubbutton.GetComponent<Collider>().enabled = false;
					// With no level added there is nothing to enhance, so execute stays locked
					// even if money is enough.
					flg = false;
				}else{
					toggleSubbutton.Active();
					toggleSubbutton.GetComponent<Collider>().enabled = true;
				}
				//--------------------
				if(masterDataManager.smithWork.enhanceData.AdditionalLevel == 0)
				{
					execAlertMsg = "強化するレベルを選択してください";
				}
				break;
			case masterDataManager.ProcessType.SkillEnhance:
				//--------
				// アイテムをチェック
				for (int i = 0; i < _skillneedAssetList.itemList.Count; i++)
				{
					var userItem = masterDataManager.Instance.GetUserItem(_skillneedAssetList.itemList[i].data.ItemId);
					if (userItem)
					{

						if (_skillneedAssetList.itemList[i].num <= userItem.itemLife)
						{
							//この素材はOK
						}
						else
						{
							//この素材個数は足りていない
							execAlertMsg = "アイテムが足りません";
							flg = false;
							break;
						}
					}
					else
					{
						//この素材は持っていない
						execAlertMsg = "アイテムが足りません";
						flg = false;
						break;
					}
				}

				break;
			case masterDataManager.ProcessType.LimitBreak:
			case masterDataManager.ProcessType.LimitBreakMaterial:
				// Only item-based limit break checks owned items; card-based leaves flg true and
				// clears the message.
				if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem)
				{
					execAlertMsg = string.Empty;
					for (int i = 0; i < _evolutionNeedAssetList.itemList.Count; i++)
					{
						var userItem = masterDataManager.Instance.GetUserItem(_evolutionNeedAssetList.itemList[i].data.ItemId);
						if (userItem)
						{

							if (_evolutionNeedAssetList.itemList[i].num <= userItem.itemLife)
							{
								//この素材はOK
							}
							else
							{
								//この素材個数は足りていない
								execAlertMsg = "アイテムが足りません";
								flg = false;
								break;
							}
						}
						else
						{
							//この素材は持っていない
							execAlertMsg = "アイテムが足りません";
							flg = false;
							break;
						}
					}
				}
				else if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard)
				{
					execAlertMsg = string.Empty;
				}
				break;
		}

		// Lack of money wins over the item checks: execute locks, and in Enhance add and max also
		// lock.
		if (viewSimulation.gameMoney < viewSimulation.RequiredMoney)
		{
			toggleExecbutton.booleanValue = false;
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
			if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
			{
				toggleMaxbutton.Deactive();
				toggleAddbutton.Deactive();
				toggleAddbutton.GetComponent<Collider>().enabled = false;
				toggleMaxbutton.GetComponent<Collider>().enabled = false;
			}
			if (execAlertMsg == string.Empty)
			{
				// Used only when no item or level message was set earlier in this call.
				execAlertMsg = masterDataManager.Instance.MessageForKey("SMITH_SKEXE_SKILL_MANAEMP");
			}
			SetupLabelAlert(true, execAlertMsg);					// お金が足りません
			// Resets the max button to its pick-max state.
			isTriggerMaxLv = true;
		}
		else
		{
			toggleExecbutton.booleanValue = true;
			buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
			SetupLabelAlert(false, string.Empty);
			// Non-Enhance types take their execute state from the item check result.
			if (masterDataManager.Instance.CurrentCardInventoryType != masterDataManager.ProcessType.Enhance)
			{
				if (!flg)
				{
					toggleExecbutton.booleanValue = false;
					buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
					SetupLabelAlert(true, execAlertMsg);	// アイテムが足りません
				}
				else
				{
					toggleExecbutton.booleanValue = true;
					buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.ButtonToSmall;
				}
			}
			else
			{
				// In Enhance, flg is false only when no level is added; otherwise Max is turned
				// back on, since money is enough here.
				if (!flg)
				{
					toggleExecbutton.booleanValue = false;
					buttonExecEnhance.animPreset = UIButtonTween.AnimationPreset.NoneAnime;
				}
				else
				{
					toggleMaxbutton.Active();
					toggleMaxbutton.GetComponent<Collider>().enabled = true;
				}
			}
		}
		buttonExecEnhance.ApplyAnimPreset();
		execButtonTitle.text = __execTxt;

	}

	/// <summary>
	/// Stores the card id for the blacksmith animation data; a locked button only shows the alert,
	/// Enhance sends its request directly, and other types open the confirm dialog first.
	/// </summary>
	private void OnClick_ExecEnhance(UIButtonTween _v)
	{
		masterDataManager.AnimationBlacksmithData.CardId = __userCard.cardId;
		if (!_v.GetComponent<UICompositeToggle>().booleanValue)
		{
			UIDialogMsg.ShowDialog(string.Empty, execAlertMsg, UIDialog.CommandType.OK, x => { });
		}
		else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.Enhance)
		{
			CommandEnhance();
		}
		else
		{
			RsGUIManager.ReqDialog("Others/UIDialogSmithConfirm", true);
		}
	}

	/// <summary>
	/// Sends the skill enhance or limit break request; each path stores a clone of the card in
	/// smithWork before it calls the API.
	/// </summary>
	private void ExecSkillEnganceOrLimitBreak()
	{
		var p = new APIAccessParameter();

		if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.SkillEnhance)
		{
			masterDataManager.smithWork.skillUpData.BeforeUserCard = (uUserCard)__userCard.Clone();

			var request = new APIRequestCardSkillFusion();
			request.baseCard = __userCard.userCardId;
			// Requests exactly one skill level above the current one.
			request.selectSkillLevel = __userCard.cardSkillLevel + 1;

			APIAgent.Instance.Access<APIResponseCardSkillFusion>(request,
				(res) =>
				{
					OnSuccess_CommandEnhance();
				},
				(error) =>
				{
					OnFailed_CommandEnhance();
				});
		}
		else if (masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreak
				||masterDataManager.Instance.CurrentCardInventoryType == masterDataManager.ProcessType.LimitBreakMaterial)
		{
			// LimitBreakMaterial is set to LimitBreak before the request.
			masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.LimitBreak;
			if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByItem)
			{
				masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)__userCard.Clone();

				var request = new APIRequestCardItemEvolution();
				request.baseCard = __userCard.userCardId;
				// Item evolution asks for one step above the card's current EvolutionStep.
				request.selectEvolutionStep = __cardData.EvolutionStep + 1;

				APIAgent.Instance.Access<uCardItemEvolution>(request,
					(res) =>
					{
						//限界突破後はフルムーンアラートが消えないといけないので
						APIRequestUserStatus requestStatus = new APIRequestUserStatus();
						APIAgent.Instance.AccessHidden<uUserStatus>(requestStatus, (res2) =>
						{
							OnSuccess_CommandEnhance();
						},
						(error2) =>
						{
							OnFailed_CommandEnhance();
						});
					},
					(error) =>
					{
						OnFailed_CommandEnhance();
					});

			}
			else if (masterDataManager.smithWork.limitBreakData.type == LimitBreakData.Type.ByCard)
			{
				int upEvolutionStep;
				if (__cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep >= __cardData.LastEvolutionStep)
					upEvolutionStep = __cardData.LastEvolutionStep;
				else
					upEvolutionStep = __cardData.EvolutionStep + masterDataManager.smithWork.limitBreakData.additionalEvolutionStep;


				var request = new APIRequestCardEvolution();
				request.baseCard = __userCard.userCardId;
				// Material card ids are boxed into a List<object> as the request field needs.
				request.useCardIds = new List<object>();
				foreach (int id in masterDataManager.smithWork.limitBreakData.materialUserCardIdList)
				{
					request.useCardIds.Add(id);
				}

				// Marks the base card as the current card in smithWork before the request.
				masterDataManager.smithWork.CurrentUserCardId = masterDataManager.smithWork.limitBreakData.userCardId;
				masterDataManager.smithWork.limitBreakData.BeforeUserCard = (uUserCard)__userCard.Clone();

				APIAgent.Instance.Access<APIResponseRequestCardEvolution>(request,
					(res) =>
					{
						OnSuccess_CommandEnhance();
					},
					(error) =>
					{
						OnFailed_CommandEnhance();
					});
			}
		}
	}

	/// <summary>
	/// Fades to black, then opens the common enhance effect screen. Every successful request path
	/// in this dialog ends here.
	/// </summary>
	private void OnSuccess_CommandEnhance()
	{
		// The effect screen is requested only after the fade to black finishes; the callback given
		// to it does nothing.
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, delegate ()
		{
			Action<UIScreenSmithCommonEnhanceEffect>    call = (UIScreenSmithCommonEnhanceEffect screen) => 
			{
			};
			
			RsGUIManager.ReqScreen<UIScreenSmithCommonEnhanceEffect>("UIScreenSmithCommonEnhanceEffect", true, false, false, call);

		}, false);
	}

	private void OnFailed_CommandEnhance()
	{
		// A failed request stays on this dialog; the API layer has shown the error.
	}

	/// <summary>
	/// Once the added level reaches the simulation's maxAdditionalLevel, the Max button switches to
	/// reset-to-0.
	/// </summary>
	private void CheckIsTriggerMaxLv()
	{
		if (masterDataManager.smithWork.enhanceData.AdditionalLevel >= viewSimulation.maxAdditionalLevel)
		{
			isTriggerMaxLv = false;
		}
	}

	#region Click
	/// <summary>
	/// Acts only while the add toggle is active; the label shows "+n" and the simulation is updated
	/// before the buttons are re-checked.
	/// </summary>
	private void OnClick_AddMana()
	{
		if(toggleAddbutton.actived){
			masterDataManager.smithWork.enhanceData.AdditionalLevel++;
			labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();

			viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;

			CheckCanValue();
			CheckIsTriggerMaxLv();

			EventDelegate.Execute(OnValueChanged);
		}
	}

	/// <summary>
	/// Any decrease sets the Max button back to its pick-max state; at 0 the label drops the "+"
	/// sign.
	/// </summary>
	private void OnClick_SubMana()
	{
		if(toggleSubbutton.actived){
			isTriggerMaxLv = true;
			masterDataManager.smithWork.enhanceData.AdditionalLevel--;
			if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
			{
				labelAdditionalLevel.text = String.Empty + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
			}
			else
			{
				labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
			}

			viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;

			CheckCanValue();
			CheckIsTriggerMaxLv();

			EventDelegate.Execute(OnValueChanged);
		}
	}

	/// <summary>
	/// Toggles between filling in the highest affordable added level and resetting it to 0, then
	/// updates the label, simulation and buttons the same way the add and sub handlers do.
	/// </summary>
	private void OnClick_MaxMana()
	{
		if (isTriggerMaxLv)
		{
			int level = __userCard.level + 1;
			bool reachedEnd = true;
			// Walks target levels from level + 1 up to MaxLevel and stops at the first one
			// whose cost is above the money read in Init. If level + 1 is already past
			// MaxLevel, the loop does not run and reachedEnd stays true.
			for (int i = level; i <= __cardData.MaxLevel; i++)
			{
				int RequiredMoney = masterDataManager.Instance.GetCardExperienceTargetLevelMoney(__userCard, i);
				if (RequiredMoney <= userGameMoney)
				{
					level = i;
				}
				else
				{
					reachedEnd = false;
					break;
				}
			}
			// Works out how many levels to add from the last affordable target level. If every
			// level up to MaxLevel was affordable, the loop ends at MaxLevel. With level 10 and
			// MaxLevel 15, all affordable gives 15 - 10 = 5. If target 13 was too costly, the last
			// affordable was 12, giving 12 - 10 = 2.
			if (reachedEnd && level < __cardData.MaxLevel)
				level = level - (__userCard.level - 1);
			else
				level = level - __userCard.level;
			// The added level is stored in smithWork, where the simulation view and CommandEnhance
			// read it.
			masterDataManager.smithWork.enhanceData.AdditionalLevel = level;
			isTriggerMaxLv = false;
		}
		else
		{
			masterDataManager.smithWork.enhanceData.AdditionalLevel = 0;
			isTriggerMaxLv = true;
		}
		if (masterDataManager.smithWork.enhanceData.AdditionalLevel <= 0)
		{
			labelAdditionalLevel.text = String.Empty + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
		}
		else
		{
			labelAdditionalLevel.text = "+" + masterDataManager.smithWork.enhanceData.AdditionalLevel.ToString();
		}
		viewSimulation.AdditonalLevel = masterDataManager.smithWork.enhanceData.AdditionalLevel;
		
		CheckCanValue();
		EventDelegate.Execute(OnValueChanged);
	}
	#endregion



	/// <summary>
	/// 選んだ武具に経験値を与えるメインルーチン
	/// </summary>
	private void CommandEnhance()
	{
		var p = new APIAccessParameter();

		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.Enhance:
				// Clones the card before the request so its pre-enhance state stays in smithWork.
				masterDataManager.smithWork.enhanceData.BeforeUserCard = (uUserCard)__userCard.Clone();

				var request = new APIRequestCardFusion();
				request.baseCard = __userCard.userCardId;
				request.selectLevel = __userCard.level + masterDataManager.smithWork.enhanceData.AdditionalLevel;

				APIAgent.Instance.Access<APIResponseCardFusion>(request,
					(res) =>
					{
						OnSuccess_CommandEnhance();
					},
					(error) =>
					{
						OnFailed_CommandEnhance();
					});
				break;
		}
	}

	#region LongPressAttack
	/// <summary>
	/// Marks the start of a long press on the add button; Update reads startTime while it is held.
	/// </summary>
	private void OnLongPress_AddButton()
	{
		LogHelper.Log("=======addButton LongPress Start");
		startTime = System.DateTime.Now;
		isLongPressTime = true;
	}

	private void OnLongPressRelease_AddButton()
	{
		LogHelper.Log("=======addButton LongPress End");
		isLongPressTime = false;
	}
	#endregion
	
	/// <summary>
	/// Leaving from SkillEnhance puts the process type back to Enhance before the base back
	/// handling runs.
	/// </summary>
	public override void OnClick_BackButton()
	{
		switch (masterDataManager.Instance.CurrentCardInventoryType)
		{
			case masterDataManager.ProcessType.SkillEnhance:
				masterDataManager.Instance.CurrentCardInventoryType = masterDataManager.ProcessType.Enhance;
				break;
		}
		base.OnClick_BackButton();
	}
}
