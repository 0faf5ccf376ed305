/*
 * Shows a dialog that offers to spend one recovery item to refill AP or BP, and picks which item
 * to show and use from the screen the player came from. Callers set ItemCategory,
 * TransitionFromLocation and PointNotEnoughFlg before Init runs, because SetParam reads them once
 * to fill the labels, bars and the shown summary. OnClick_Recovery sends the request either over
 * the guild-battle socket or as a batched API call with a user-status request. Both routes end in
 * SuccessRecovery or ErrorRecovery, which clear the m_isButton guard. On success a message dialog
 * is kept in the static DialogMsg, and its OK callback runs RecoverySuccessAction once or closes
 * both dialogs.
 */
using Network;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogRecovery : UIDialog
{
	/// <summary>
	/// Latest success message dialog, kept static so the static Close can dismiss it without an
	/// instance; set in SuccessRecovery and cleared by Close.
	/// </summary>
	public static UIDialogMsg DialogMsg;

	[SerializeField]
	private UIToggleGroup ToggleUseNoUse;

	[SerializeField]
	private UILabel labelTitle;

	[SerializeField]
	private UILabel labelQuestion;

	[SerializeField]
	private UILabel LabelResult;

	[SerializeField]
	private UILabel LabelPoint;

	[SerializeField]
	private UILabel LabelPointNow;

	[SerializeField]
	private UILabel LabelPointAfter;

	[SerializeField]
	private UIViewAssetSummary useSummary;

	[SerializeField]
	private UIViewAssetSummary noUseSummary;

	[SerializeField]
	private UICompactToggle ButtonYes;

	[SerializeField]
	private UILabel labelFull;

	[SerializeField]
	public UIPartsAPBar APBar;

	[SerializeField]
	public UIPartsBPBar BPBar;

	[SerializeField]
	private UICompositeToggle Toggle_OwnNum;

	public Action RecoverySuccessAction;

	public Action RecoveryNoUseAction;

	/// <summary>
	/// Cached by Instance; because Unity's overloaded == treats a destroyed object as null, a
	/// destroyed cached dialog is looked up again on the next access.
	/// </summary>
	private static UIDialogRecovery instance = null;

	private masterDataManager.eTransitionFromLocation transitionFromLocation;

	private ItemData.eItemEffectTargetRecovery itemCategory;

	/// <summary>
	/// Only changes the title text chosen in SetParam.
	/// </summary>
	private bool pointNotEnoughFlg;

	/// <summary>
	/// Summary whose AssetValue is the item id sent by a non-guild recovery request and whose owned
	/// count drives the result label; it is useSummary unless the point is already full, then
	/// noUseSummary.
	/// </summary>
	private UIViewAssetSummary dispSummary;

	/// <summary>
	/// Set in SetParam from the tutorial manager; when true, OnShown, OnClick_Recovery and
	/// SuccessRecovery take the AP sub-tutorial path.
	/// </summary>
	private bool ApSubTutorial;

	/// <summary>
	/// BP counterpart of ApSubTutorial, set the same way and read by the same three methods.
	/// </summary>
	private bool BpSubTutorial;

	/// <summary>
	/// True while a normal recovery request is pending, which makes the back button and a second
	/// tap do nothing; only SuccessRecovery and ErrorRecovery reset it, and the tutorial path never
	/// sets it.
	/// </summary>
	private bool m_isButton;

	public static UIDialogRecovery Instance
	{
		get
		{
			if (instance == null)
			{
				instance = (UIDialogRecovery)UnityEngine.Object.FindObjectOfType(typeof(UIDialogRecovery));
			}
			return instance;
		}
	}

	public masterDataManager.eTransitionFromLocation TransitionFromLocation
	{
		get
		{
			return transitionFromLocation;
		}
		set
		{
			transitionFromLocation = value;
		}
	}

	public ItemData.eItemEffectTargetRecovery ItemCategory
	{
		get
		{
			return itemCategory;
		}
		set
		{
			itemCategory = value;
		}
	}

	public bool PointNotEnoughFlg
	{
		get
		{
			return pointNotEnoughFlg;
		}
		set
		{
			pointNotEnoughFlg = value;
		}
	}

	/// <summary>
	/// Fills the dialog for the current category: below the cap the Yes button is on and useSummary
	/// is shown, at the cap Yes is off and noUseSummary is shown; the summary then gets an item,
	/// and owning none of it turns Yes off again. Example: AP 30 with staminaMax 50, coming from
	/// Quest and owning 3 of item 18, shows item 18 with Yes on and a result of 2.
	/// </summary>
	private void SetParam()
	{
		this.dispSummary = this.useSummary;
		if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.AP)
		{
			int ap = masterDataManager.Instance.UserStatus.playerInfo.Ap;
			// AP is compared with the player's staminaMax, whereas BP below uses a fixed 100.
			if (ap < masterDataManager.Instance.UserStatus.playerInfo.staminaMax)
			{
				this.labelTitle.text = ((!this.pointNotEnoughFlg) ? string.Empty : "APが不足しています");
				if (this.labelQuestion)
				{
					this.labelQuestion.text = ((!this.pointNotEnoughFlg) ? "アイテムを使用しますか？" : "アイテムを使用しますか？");
				}
				this.ButtonYes.Active(true, true);
				this.ToggleUseNoUse.indexValue = 0;
			}
			else
			{
				this.labelTitle.text = string.Empty;
				this.labelQuestion.text = "APは満タンです";
				this.ButtonYes.Deactive(true, true);
				this.labelFull.text = "APは満タンです";
				this.ToggleUseNoUse.indexValue = 1;
				// From here on, the full-state summary is the one whose item is set and whose
				// owned count is checked.
				this.dispSummary = this.noUseSummary;
			}
			if (this.LabelPoint)
			{
				this.LabelPoint.text = "AP";
			}
			if (this.LabelPointNow)
			{
				this.LabelPointNow.text = ap.ToString();
			}
			if (this.LabelPointAfter)
			{
				this.LabelPointAfter.text = "10";
			}
			this.APBar.gameObject.SetActive(true);
			this.APBar.ReRead();
			this.BPBar.gameObject.SetActive(false);
			// Raid, PVP and GuildBattle leave the summary's asset untouched, so it keeps whatever
			// item was set on it before.
			switch (this.TransitionFromLocation)
			{
			case masterDataManager.eTransitionFromLocation.None:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 18;
				break;
			case masterDataManager.eTransitionFromLocation.Raid:
				break;
			case masterDataManager.eTransitionFromLocation.Quest:
			case masterDataManager.eTransitionFromLocation.FullMoon:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 18;
				break;
			case masterDataManager.eTransitionFromLocation.PVP:
			case masterDataManager.eTransitionFromLocation.GuildBattle:
				break;
			}
			// Owning none overrides the Active call above and turns Yes off even below the cap;
			// otherwise the result label shows the count after one use, for example 3 becomes 2.
			if (this.dispSummary.AssetUserOwnNum <= 0)
			{
				this.labelQuestion.text = "アイテムがありません";
				this.ButtonYes.Deactive(true, true);
				if (this.LabelResult)
				{
					this.LabelResult.text = "0";
				}
			}
			else if (this.LabelResult)
			{
				this.LabelResult.text = (this.dispSummary.AssetUserOwnNum - 1).ToString();
			}
			// The sub-tutorial is checked only when the player is below the cap and has no item,
			// the case where the tutorial supplies items.
			if (ap < masterDataManager.Instance.UserStatus.playerInfo.staminaMax && this.dispSummary.AssetUserOwnNum <= 0)
			{
				this.ApSubTutorial = RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AP_RECOVERY_FIRST);
			}
		}
		else if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.BP)
		{
			int bp = masterDataManager.Instance.UserStatus.playerInfo.Bp;
			// A BP of 100 or more counts as full.
			if (bp < 100)
			{
				this.labelTitle.text = ((!this.pointNotEnoughFlg) ? string.Empty : "BPが不足しています");
				if (this.labelQuestion)
				{
					this.labelQuestion.text = ((!this.pointNotEnoughFlg) ? "アイテムを使用しますか？" : "アイテムを使用しますか？");
				}
				this.ButtonYes.Active(true, true);
				this.ToggleUseNoUse.indexValue = 0;
			}
			else
			{
				this.labelTitle.text = string.Empty;
				this.labelQuestion.text = "BPは満タンです";
				this.ButtonYes.Deactive(true, true);
				this.labelFull.text = "BPは満タンです";
				this.ToggleUseNoUse.indexValue = 1;
				this.dispSummary = this.noUseSummary;
			}
			if (this.LabelPoint)
			{
				this.LabelPoint.text = "BP";
			}
			if (this.LabelPointNow)
			{
				this.LabelPointNow.text = bp.ToString();
			}
			if (this.LabelPointAfter)
			{
				this.LabelPointAfter.text = "100";
			}
			this.BPBar.gameObject.SetActive(true);
			this.BPBar.ReRead();
			this.APBar.gameObject.SetActive(false);
			// Unlike AP, every location sets the BP item; GuildBattle prefers item 21 while any is
			// left, FullMoon tries 29 then 32, and all else falls back to 20.
			switch (this.TransitionFromLocation)
			{
			case masterDataManager.eTransitionFromLocation.None:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 20;
				break;
			case masterDataManager.eTransitionFromLocation.Raid:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 20;
				break;
			case masterDataManager.eTransitionFromLocation.Quest:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 20;
				break;
			case masterDataManager.eTransitionFromLocation.PVP:
				this.dispSummary.AssetCategoryId = 3;
				this.dispSummary.AssetValue = 20;
				break;
			case masterDataManager.eTransitionFromLocation.GuildBattle:
			{
				uUserItemListData userItem = masterDataManager.Instance.GetUserItem(21);
				if (userItem != null && userItem.itemLife > 0)
				{
					this.dispSummary.AssetCategoryId = 3;
					this.dispSummary.AssetValue = userItem.itemId;
				}
				else
				{
					this.dispSummary.AssetCategoryId = 3;
					this.dispSummary.AssetValue = 20;
				}
				break;
			}
			case masterDataManager.eTransitionFromLocation.FullMoon:
			{
				uUserItemListData userItem2 = masterDataManager.Instance.GetUserItem(29);
				// Item 29 counts as missing when it is absent or its life is 0, and only then is
				// item 32 tried.
				if (userItem2 == null || userItem2.itemLife == 0)
				{
					userItem2 = masterDataManager.Instance.GetUserItem(32);
				}
				if (userItem2 != null && userItem2.itemLife > 0)
				{
					this.dispSummary.AssetCategoryId = 3;
					this.dispSummary.AssetValue = userItem2.itemId;
				}
				else
				{
					this.dispSummary.AssetCategoryId = 3;
					this.dispSummary.AssetValue = 20;
				}
				break;
			}
			}
			if (this.dispSummary.AssetUserOwnNum <= 0)
			{
				this.labelQuestion.text = "アイテムがありません";
				this.ButtonYes.Deactive(true, true);
				if (this.LabelResult)
				{
					this.LabelResult.text = "0";
				}
			}
			else if (this.LabelResult)
			{
				this.LabelResult.text = (this.dispSummary.AssetUserOwnNum - 1).ToString();
			}
			if (bp < 100 && this.dispSummary.AssetUserOwnNum <= 0)
			{
				this.BpSubTutorial = RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BP_RECOVERY_FIRST);
			}
		}
	}

	/// <summary>
	/// SetParam runs before the socket handlers are added; the handlers are added only for guild
	/// battle, where the result arrives over the socket.
	/// </summary>
	protected override IEnumerator Init()
	{
		this.SetParam();
		if (this.TransitionFromLocation == masterDataManager.eTransitionFromLocation.GuildBattle)
		{
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback += this.SuccessRecoverySock;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback += this.ErrorRecoverySock;
		}
		yield break;
	}

	/// <summary>
	/// Removes the handlers under the same condition Init used, so TransitionFromLocation must not
	/// change while the dialog is open or the handlers stay attached.
	/// </summary>
	protected override void OnTerminate()
	{
		if (this.TransitionFromLocation == masterDataManager.eTransitionFromLocation.GuildBattle)
		{
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryCallback -= this.SuccessRecoverySock;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveGBPRecoveryErrorCallback -= this.ErrorRecoverySock;
		}
	}

	/// <summary>
	/// Any running scene talk is closed first. When the sub-tutorial flag for the category is set,
	/// the talk's callback restores the question text, turns Yes back on and sets Toggle_OwnNum,
	/// undoing the no-item state that SetParam left.
	/// </summary>
	protected override void OnShown()
	{
		TutorialManager.CloseSceneTalk();
		LogHelper.Log("UIDialogRecovery BpSubTutorial = " + this.BpSubTutorial);
		if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.AP)
		{
			if (this.ApSubTutorial)
			{
				TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_SUB_AP_RECOVERY_001", delegate(int x)
				{
					if (this.labelQuestion)
					{
						this.labelQuestion.text = "アイテムを使用しますか？";
					}
					this.ButtonYes.Active(true, true);
					this.Toggle_OwnNum.booleanValue = true;
				}, TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0f);
			}
		}
		else if (this.BpSubTutorial)
		{
			TutorialManager.PlaySceneTalk(base.gameObject.transform, "TALK_SUB_BP_RECOVERY_001", delegate(int x)
			{
				if (this.labelQuestion)
				{
					this.labelQuestion.text = "アイテムを使用しますか？";
				}
				this.ButtonYes.Active(true, true);
				this.Toggle_OwnNum.booleanValue = true;
			}, TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, 0f);
		}
	}

	/// <summary>
	/// Ignored while a request is pending; RecoveryNoUseAction runs at most once because it is
	/// cleared after the call.
	/// </summary>
	public override void OnClick_BackButton()
	{
		if (this.m_isButton)
		{
			return;
		}
		base.OnClick_BackButton();
		if (this.RecoveryNoUseAction != null)
		{
			this.RecoveryNoUseAction();
			this.RecoveryNoUseAction = null;
		}
	}

	/// <summary>
	/// The tutorial paths return early with their own requests. For BP without a tutorial, a usable
	/// item must be found or the shop list opens. The guard is then set and the request goes to the
	/// socket or the API.
	/// </summary>
	private void OnClick_Recovery()
	{
		if (this.m_isButton)
		{
			return;
		}
		if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.AP)
		{
			if (this.ApSubTutorial)
			{
				// Tutorial AP path: asks for 4 of item 18, mirrors that count locally, then
				// recovers with one item batched with a user-status request, and ends the
				// sub-tutorial before SuccessRecovery runs. The first request's error callback is
				// empty, so a failure there leaves the dialog as it is.
				APIRequestDebugTestAssetGet assetRequest = new APIRequestDebugTestAssetGet();
				assetRequest.assetCategory = 3;
				assetRequest.assetValue = 18;
				assetRequest.assetNum = 4;
				APIAgent.Instance.Access<APIResponseDebugTestAssetGet>(assetRequest, delegate(APIResponseDebugTestAssetGet res)
				{
					masterDataManager.Instance.SetUserItemLife(18, 4);
					List<APIRequestBase> list = new List<APIRequestBase>();
					APIRequestItemRecovery recoveryRequest = new APIRequestItemRecovery();
					recoveryRequest.itemId = 18;
					recoveryRequest.itemNum = 1;
					list.Add(recoveryRequest);
					list.Add(new APIRequestUserStatus());
					APIAgent.Instance.Access<APIResponseItemRecovery>(list, delegate(APIResponseItemRecovery res2)
					{
						RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.AP_RECOVERY_FIRST, delegate
						{
							this.SuccessRecovery();
						}, false);
					}, delegate(APIError e)
					{
						this.ErrorRecovery();
					}, false, false, false, false, -1, -1, 0f, false);
				}, delegate(APIError error)
				{
				}, null, false, false, false, false, -1, -1, 0f, false);
				// Returning here skips the normal send below, so m_isButton is never set on the
				// tutorial path.
				return;
			}
		}
		else
		{
			if (this.BpSubTutorial)
			{
				// Same tutorial sequence as the AP path, using item 20 and the BP sub-tutorial id.
				APIRequestDebugTestAssetGet assetRequest = new APIRequestDebugTestAssetGet();
				assetRequest.assetCategory = 3;
				assetRequest.assetValue = 20;
				assetRequest.assetNum = 4;
				APIAgent.Instance.Access<APIResponseDebugTestAssetGet>(assetRequest, delegate(APIResponseDebugTestAssetGet res)
				{
					masterDataManager.Instance.SetUserItemLife(20, 4);
					List<APIRequestBase> list = new List<APIRequestBase>();
					APIRequestItemRecovery recoveryRequest = new APIRequestItemRecovery();
					recoveryRequest.itemId = 20;
					recoveryRequest.itemNum = 1;
					list.Add(recoveryRequest);
					list.Add(new APIRequestUserStatus());
					APIAgent.Instance.Access<APIResponseItemRecovery>(list, delegate(APIResponseItemRecovery res2)
					{
						RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.BP_RECOVERY_FIRST, delegate
						{
							this.SuccessRecovery();
						}, false);
					}, delegate(APIError e)
					{
						this.ErrorRecovery();
					}, false, false, false, false, -1, -1, 0f, false);
				}, delegate(APIError error)
				{
				}, null, false, false, false, false, -1, -1, 0f, false);
				return;
			}
			// Only BP checks item stock here; on the AP path an empty stock has already turned Yes
			// off in SetParam.
			uUserItemListData recoveryItem = null;
			// In guild battle, item 21 wins while any are left; in full moon, item 29 then item 32.
			// Otherwise this falls back to item 20, the same order SetParam uses to pick the summary.
			if (this.TransitionFromLocation == masterDataManager.eTransitionFromLocation.GuildBattle)
			{
				uUserItemListData userItem = masterDataManager.Instance.GetUserItem(21);
				if (userItem != null && userItem.itemLife > 0)
				{
					recoveryItem = userItem;
				}
			}
			else if (this.TransitionFromLocation == masterDataManager.eTransitionFromLocation.FullMoon)
			{
				uUserItemListData userItem2 = masterDataManager.Instance.GetUserItem(29);
				if (userItem2 == null || userItem2.itemLife == 0)
				{
					userItem2 = masterDataManager.Instance.GetUserItem(32);
				}
				if (userItem2 != null && userItem2.itemLife > 0)
				{
					recoveryItem = userItem2;
				}
			}
			if (recoveryItem == null)
			{
				recoveryItem = masterDataManager.Instance.GetUserItem(20);
			}
			// With no usable item nothing is sent; the shop list dialog opens unless IS_CBT is
			// set.
			if (recoveryItem == null || recoveryItem.itemLife == 0)
			{
				if (!masterDataManager.Instance.IS_CBT)
				{
					RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemBuyList ", true, null, null, false);
				}
				return;
			}
		}
		LogHelper.Log("OnClick_BPRecovery");
		// Set before sending so a back press or a second tap during the request does nothing.
		this.m_isButton = true;
		if (this.TransitionFromLocation == masterDataManager.eTransitionFromLocation.GuildBattle)
		{
			// The outcome comes back through SuccessRecoverySock or ErrorRecoverySock, which were
			// added in Init.
			RsSingleton<UIAPISocketGvG>.Instance.RequestGBPRecovery();
		}
		else
		{
			List<APIRequestBase> list2 = new List<APIRequestBase>();
			// The item id comes from dispSummary, not from recoveryItem above; both follow the
			// same priority, so they agree as long as item counts have not changed since SetParam.
			APIRequestItemRecovery item = new APIRequestItemRecovery
			{
				itemId = this.dispSummary.AssetValue,
				itemNum = 1
			};
			list2.Add(item);
			list2.Add(new APIRequestUserStatus());
			APIAgent.Instance.Access<APIResponseItemRecovery>(list2, delegate(APIResponseItemRecovery res)
			{
				this.SuccessRecovery();
			}, delegate(APIError e)
			{
				this.ErrorRecovery();
			}, false, false, false, false, -1, -1, 0f, false);
		}
	}

	private void SuccessRecoverySock(APISocketCallbackGvGGBPRecovery res)
	{
		Debug.LogWarning("UIDialogRecovery.SuccessRecoverySock");
		this.SuccessRecovery();
	}

	/// <summary>
	/// Clears the guard, plays the sound, rereads the matching bar and shows a message. Any
	/// category other than AP or BP gets the GBP message and rereads no bar.
	/// </summary>
	private void SuccessRecovery()
	{
		Debug.LogWarning("UIDialogRecovery.SuccessRecovery");
		this.m_isButton = false;
		string message = string.Empty;
		if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.AP)
		{
			message = "APが全回復しました";
			SoundManager.SePlay(SoundManager.SE_ID._ap_recover, 1f, false);
			this.APBar.ReRead();
		}
		else if (this.ItemCategory == ItemData.eItemEffectTargetRecovery.BP)
		{
			message = "BPが全回復しました";
			SoundManager.SePlay(SoundManager.SE_ID._bp_recover, 1f, false);
			this.BPBar.ReRead();
		}
		else
		{
			message = "GBPが全回復しました";
			SoundManager.SePlay(SoundManager.SE_ID._bp_recover, 1f, false);
		}
		UIDialogMsg dialogMsg = UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OK, null, true, UIScreen.Tag.Impotant);
		// Pressing OK hands control to OnClick_RecoveryDelegate and flags the header for refresh.
		dialogMsg.Callback = delegate(int x)
		{
			this.OnClick_RecoveryDelegate();
			masterDataManager.Instance.IsChangedFaceHeader = true;
		};
		UIDialogRecovery.DialogMsg = dialogMsg;
		// The second tutorial talk is attached to the message dialog so that it appears over it.
		if (this.BpSubTutorial)
		{
			TutorialManager.PlaySceneTalk(dialogMsg.transform, "TALK_SUB_BP_RECOVERY_002", delegate(int x)
			{
			}, TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE.RESET, 0f);
		}
		if (this.ApSubTutorial)
		{
			TutorialManager.PlaySceneTalk(dialogMsg.transform, "TALK_SUB_AP_RECOVERY_002", delegate(int x)
			{
			}, TalkCommand.POSITION.BOTTOM, TalkManager.REMAIN_TYPE.RESET, 0f);
		}
	}

	private void ErrorRecoverySock(APISocketErrorParam err)
	{
		this.ErrorRecovery();
	}

	/// <summary>
	/// Only releases the guard: no message appears and this dialog stays open, so the player can
	/// tap again.
	/// </summary>
	private void ErrorRecovery()
	{
		this.m_isButton = false;
	}

	/// <summary>
	/// Only logs; it starts no shop flow.
	/// </summary>
	private void OnClick_Shop()
	{
		LogHelper.Log("OnClick_Shop");
	}

	/// <summary>
	/// RecoverySuccessAction is used once and cleared. Without it, a coroutine closes the message
	/// dialog and then this dialog.
	/// </summary>
	private void OnClick_RecoveryDelegate()
	{
		Debug.LogWarning("UIDialogRecovery.OnClick_RecoveryDelegate");
		if (this.RecoverySuccessAction != null)
		{
			this.RecoverySuccessAction();
			this.RecoverySuccessAction = null;
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, this.CloseWithDialogMsg(null));
		}
	}

	/// <summary>
	/// Does nothing when no message dialog is stored, and clears the reference so a second call
	/// also does nothing.
	/// </summary>
	public static void Close()
	{
		if (UIDialogRecovery.DialogMsg != null)
		{
			UIDialogRecovery.DialogMsg.Close();
			UIDialogRecovery.DialogMsg = null;
		}
	}

	/// <summary>
	/// Closes the message first, waits two frames, then closes this dialog through the base back
	/// button. That skips this class's m_isButton check and RecoveryNoUseAction. It waits two more
	/// frames before the callback.
	/// </summary>
	public IEnumerator CloseWithDialogMsg(Action callback)
	{
		UIDialogRecovery.Close();
		yield return null;
		yield return null;
		base.OnClick_BackButton();
		yield return null;
		yield return null;
		if (callback != null)
		{
			callback();
		}
		yield break;
	}

	/// <summary>
	/// Tells whether the guild-battle dialog should be shown for the autoRecovery option. 0 always
	/// shows it, 1 hides it while item 21 is left, 2 hides it while item 21 or item 20 is left, and
	/// any other value shows it. Example: option 2, item 21 life 0 and item 20 life 3 gives false.
	/// </summary>
	public static bool IsShowDialogGVG()
	{
		if (masterDataManager.Instance.UserLogin.optionList.autoRecovery == 0)
		{
			return true;
		}
		if (masterDataManager.Instance.UserLogin.optionList.autoRecovery == 1)
		{
			uUserItemListData userItem = masterDataManager.Instance.GetUserItem(21);
			if (userItem != null && userItem.itemLife > 0)
			{
				return false;
			}
			return true;
		}
		else if (masterDataManager.Instance.UserLogin.optionList.autoRecovery == 2)
		{
			uUserItemListData userItem2 = masterDataManager.Instance.GetUserItem(21);
			if (userItem2 != null && userItem2.itemLife > 0)
			{
				return false;
			}
			uUserItemListData userItem3 = masterDataManager.Instance.GetUserItem(20);
			if (userItem3 != null && userItem3.itemLife > 0)
			{
				return false;
			}
			return true;
		}
		return true;
	}
}
