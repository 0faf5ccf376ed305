/*
 * Runs a gacha screen whose multi-draw is priced in red crystals, plus a bonus dialog and a
 * one-time review prompt after a draw. Init sets the theme and scene id, music and footer buttons,
 * and prepares the ball textures. It then awaits the starting API batch and SetView. After a
 * successful API round the toggle follows the status's execNum. A draw starts in OnClick's confirm
 * dialog, whose callback is DoGacha. AfterResult keeps the first hit bonus in bonusExtendRewardId
 * and reruns SetView, and SetViewCoroutine shows that bonus once, then clears it. isShowDialog
 * stays true from SetView until the coroutine's dialogs are done.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenGachaSSRTicket : UIScreenGachaBase
{
	[SerializeField]
	private SkeletonAnimation skeleCharacter;

	[SerializeField]
	private UICompositeToggle toggleButton;

	[SerializeField]
	private UILabel labelGachaMultiCrystalNum;

	[SerializeField]
	private UILabel labelTimer_Days;

	[SerializeField]
	private GameObject gacha_ball;

	[SerializeField]
	private List<UITexture> ballFrontList;

	[SerializeField]
	private List<UITexture> ballBackList;

	[SerializeField]
	private List<UITexture> cacheList;

	/// <summary>
	/// Reward id of the first hit bonus from the last draw; 0 means none. It is reset to 0 when the
	/// bonus dialog closes or fails to open, so each bonus is shown only once.
	/// </summary>
	private int bonusExtendRewardId;

	/// <summary>
	/// Screen id looked up in MasterGuiScreenList by OnClick_ExchangeTicket.
	/// </summary>
	private int guiListScreenExchangeTicketStartUpId = 215;

	/// <summary>
	/// sceneId is assigned before SetupGachaBall reads it. The ball setup and the API batch are
	/// awaited in turn, so SetView starts only after both finish.
	/// </summary>
	protected override IEnumerator Init()
	{
		LogHelper.Log("GachaSSRTicket : Init");
		m_gachaThemeId = gachaTheme.gachaThemeId;
		sceneId = 16;
		SetInitScreen(SoundManager.BGM_ID._BGM077);
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<UISupporter>.Instance.SetupGachaBall(sceneId, m_gachaThemeId, cacheList, ballFrontList, ballBackList));
		yield return ApiAccess();
		yield return RsUtil.StartCoroutineSafe(this, SetView());
	}

	protected override void SetInitScreen(SoundManager.BGM_ID bgmId)
	{
		SoundManager.BgmCrossFade(bgmId);
		isAPIFinish = false;
		// Footer buttons are created only once per screen, so a repeated call keeps the existing
		// ones.
		if (pocoBtn == null)
		{
			pocoBtn = UIPartsPocoSystem.Create(Panel_Footer, false);
			// The button's x and y are reduced by the local offset of Panel_Footer's parent, and z
			// is kept: a button at x 100 under a parent at x 40 ends at x 60.
			RsUtil.SetLocalPos(pocoBtn.transform, pocoBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, pocoBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, pocoBtn.transform.localPosition.z);
		}
		if (backBtn == null)
		{
			backBtn = UIPartsCommonBack.Create(Panel_Footer, false);
			RsUtil.SetLocalPos(backBtn.transform, backBtn.transform.localPosition.x - Panel_Footer.transform.parent.localPosition.x, backBtn.transform.localPosition.y - Panel_Footer.transform.parent.localPosition.y, backBtn.transform.localPosition.z);
			backBtn.ForceSetButton("Gacha/UIScreenGachaTop", 14);
		}
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if (skeleCharacter != null)
		{
			skeleCharacter.skeletonDataAsset = null;
			skeleCharacter = null;
		}
	}

	/// <summary>
	/// The server time is requested only when a stateTimer exists.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_Init(int gachaThemeId)
	{
		List<APIRequestBase> requests = new List<APIRequestBase>();
		APIRequestUserMarquee marquee = new APIRequestUserMarquee();
		marquee.SetCategory(APIRequestUserMarquee.CATEGORY.GACHA_SSR_TICKET);
		requests.Add(marquee);
		requests.Add(new APIRequestGachaStatus
		{
			gachaThemeId = gachaThemeId
		});
		if (stateTimer != null)
		{
			requests.Add(new APIRequestSystemGetTime());
		}
		return requests;
	}

	protected override void CallbackSuccessApi()
	{
		base.CallbackSuccessApi();
		SetToggleButton();
	}

	/// <summary>
	/// The toggle is on once this theme has been drawn at least once (execNum above 0) and off at
	/// 0. The bool cast also skips a destroyed toggle.
	/// </summary>
	private void SetToggleButton()
	{
		bool booleanValue = masterDataManager.Instance.GachaStatus.execNum > 0;
		if ((bool)toggleButton)
		{
			toggleButton.booleanValue = booleanValue;
		}
	}

	/// <summary>
	/// The multi-draw price is the red-crystal price per play times multiCount. For example, a
	/// price of 300 and multiCount 10 shows 3000. The follow-up coroutine is started but not
	/// awaited, so this enumerator ends at once.
	/// </summary>
	protected override IEnumerator SetView(bool _anim = true)
	{
		TopObject.SetActive(true);
		SetViewCristal();
		isShowDialog = true;
		SetTimer();
		SetToggleTimer(1);
		GachaThemePriceTypeData priceTypeData = masterDataManager.Instance.GetGachaThemePriceTypeData(m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL);
		m_CrystalNum = priceTypeData.Price;
		labelGachaMultiCrystalNum.text = NumberDisp.Instance.ConvNum(m_CrystalNum * multiCount, 3);
		if (skeleCharacter != null)
		{
			string skelPath = "Spine/Gacha/Guilty/GACHA_03/Gacha_03_SkeletonData";
			RsUtil.StartCoroutineSafe(this, SetSkeleton(skeleCharacter, skelPath, "A_00_2"));
		}
		if (gacha_ball != null)
		{
			gacha_ball.SetActive(true);
		}
		if (_anim)
		{
			if (canvas != null)
			{
				canvas.CanvasIn();
				RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
			}
			if ((bool)AnimController)
			{
				AnimController.AnimationSequence();
			}
		}
		RsUtil.StartCoroutineSafe(this, SetViewCoroutine());
		yield break;
	}

	protected override IEnumerator SetViewCoroutine(bool _anim = true)
	{
		// Blocks until the intro animation reports completion through its Callback, so dialogs
		// never open over the animation.
		if (_anim && (bool)AnimController)
		{
			bool _wait = true;
			AnimController.Callback = delegate
			{
				_wait = false;
			};
			while (_wait)
			{
				yield return null;
			}
		}
		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);
		if (bonusExtendRewardId > 0)
		{
			bool _wait = true;
			UIDialogGachaAttributeBackToTop dialog = RsGUIManager.ReqDialog<UIDialogGachaAttributeBackToTop>("Gacha/UIDialogGachaAttributeBackToTop", true, delegate
			{
				_wait = false;
				bonusExtendRewardId = 0;
			});
			// If no dialog could be opened, the bonus is dropped and the flow goes on, so the
			// screen never waits forever.
			if (dialog == null)
			{
				_wait = false;
				bonusExtendRewardId = 0;
			}
			else
			{
				dialog.bonusExtendRewardId = bonusExtendRewardId;
				dialog.title = masterDataManager.Instance.MessageForKey("GACHA_SSRCHANGE_DIALOG_B2T_TITLE");
				dialog.note = masterDataManager.Instance.MessageForKey("GACHA_SSRCHANGE_DIALOG_B2T_NOTE");
				while (_wait)
				{
					yield return null;
				}
			}
		}
		// The review prompt is skipped when IS_AU is set.
		if (isShowDialogReview && !masterDataManager.Instance.IS_AU)
		{
			bool barrier = false;
			// Any constant value other than "0" suppresses the prompt; for example, "1" sets the
			// barrier. A missing constants table or entry leaves the prompt enabled.
			if (masterDataManager.Instance.DataBaseUnityConst != null)
			{
				uDataBaseUnityConstData data = null;
				data = masterDataManager.Instance.DataBaseUnityConst.gachaSsrReviewBarrierAndroid;
				if (data != null)
				{
					string val = data.unityValue;
					if (!val.Equals("0"))
					{
						barrier = true;
					}
				}
			}
			if (!barrier)
			{
				bool _wait = true;
				UIDialogReview dialog = RsGUIManager.ReqDialog<UIDialogReview>("Gacha/UIDialogReview", true, delegate
				{
					isShowDialogReview = false;
					_wait = false;
				});
				if (dialog == null)
				{
					_wait = false;
					isShowDialogReview = false;
				}
				else
				{
					dialog.msg.text = masterDataManager.Instance.MessageForKey("DIALOG_REVIEW_RARE_GACHA_SSR_MESSAGE");
					while (_wait)
					{
						yield return null;
					}
					// isFirstSSR is saved only after a review dialog was actually shown and
					// closed.
					RsSingleton<SaveDataManager>.Instance.localSaveData.isFirstSSR = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
			}
		}
		// Releases the isShowDialog flag set in SetView once every queued dialog is done.
		isShowDialog = false;
	}

	/// <summary>
	/// The viewType argument is ignored and ENDTIME is always used. The days label is attached
	/// after the base call, on its stateTimer.
	/// </summary>
	protected override void SetToggleTimer(int startIndex, UIPartsGachaTimer.VIEW_TYPE viewType = UIPartsGachaTimer.VIEW_TYPE.ENDTIME)
	{
		base.SetToggleTimer(startIndex, UIPartsGachaTimer.VIEW_TYPE.ENDTIME);
		stateTimer.labelRemainDays = labelTimer_Days;
	}

	/// <summary>
	/// A bonus is taken only when hitBonus is non-empty, and only its first entry counts. Otherwise
	/// the previous value, normally 0 after the last dialog, stays. The panel alpha is restored
	/// before the view is rebuilt.
	/// </summary>
	protected override IEnumerator AfterResult()
	{
		if (masterDataManager.Instance.GachaPlay != null && masterDataManager.Instance.GachaPlay.hitBonus != null && masterDataManager.Instance.GachaPlay.hitBonus.Count > 0)
		{
			bonusExtendRewardId = masterDataManager.Instance.GachaPlay.hitBonus[0].extendRewardId;
		}
		LogHelper.Log(" ##################### bonus extend reward id : " + bonusExtendRewardId);
		SetToggleButton();
		panel.alpha = 1f;
		RsUtil.StartCoroutineSafe(this, SetView());
		yield break;
	}

	/// <summary>
	/// The count argument is ignored: the confirmation is always a multi-draw. Every path that ends
	/// without a draw clears button_called and refreshes the crystal display.
	/// </summary>
	protected override void OnClick(int count)
	{
		if (!IsCalledButton())
		{
			UIDialogGachaCommonConfirm uIDialogGachaCommonConfirm = RsGUIManager.ReqDialog<UIDialogGachaCommonConfirm>("Gacha/UIDialogGachaCommonConfirm", true, delegate
			{
				button_called = false;
				SetViewCristal();
			});
			if (uIDialogGachaCommonConfirm == null)
			{
				button_called = false;
				SetViewCristal();
			}
			else
			{
				uIDialogGachaCommonConfirm.gachaThemeId = m_gachaThemeId;
				uIDialogGachaCommonConfirm.m_IsMulti = true;
				uIDialogGachaCommonConfirm.callback = DoGacha;
				uIDialogGachaCommonConfirm.closeCallback = CloseDialogGacha;
				uIDialogGachaCommonConfirm.NoteText = masterDataManager.Instance.MessageForKey("GACHA_SSR_TICKET_DIALOG_MESSAGE");
			}
			showDialog = uIDialogGachaCommonConfirm;
			isShowDialog = true;
		}
	}

	/// <summary>
	/// Besides the play itself, cards, items, user status and gacha status are refreshed. The
	/// review-barrier constant is fetched only when IS_AU is off, matching the check in
	/// SetViewCoroutine.
	/// </summary>
	protected override List<APIRequestBase> CreateRequestList_DoGacha(int _playCount, int _assetValue)
	{
		List<APIRequestBase> requests = new List<APIRequestBase>();
		requests.Add(new APIRequestGachaPlay
		{
			gachaThemeId = m_gachaThemeId,
			priceType = 2,
			assetValue = _assetValue,
			playCount = _playCount
		});
		requests.Add(new APIRequestCardList());
		requests.Add(new APIRequestItemList());
		requests.Add(new APIRequestUserStatus());
		requests.Add(new APIRequestGachaStatus
		{
			gachaThemeId = m_gachaThemeId
		});
		if (!masterDataManager.Instance.IS_AU)
		{
			requests.Add(new APIRequestDatabaseUnityConst
			{
				unityKey = "gachaSsrReviewBarrierAndroid"
			});
		}
		return requests;
	}

	/// <summary>
	/// button_called is cleared when the screen entry is missing or ReqScreen reports failure, so
	/// the button works again.
	/// </summary>
	private void OnClick_ExchangeTicket()
	{
		if (IsCalledButton())
		{
			return;
		}
		GuiScreenData guiScreenData = masterDataManager.Instance.MasterGuiScreenList.Find((GuiScreenData x) => x.screenid == guiListScreenExchangeTicketStartUpId);
		if (guiScreenData == null)
		{
			button_called = false;
			return;
		}
		bool flag = RsGUIManager.ReqScreen<UIScreenExchangeTicketStartUp>(guiScreenData.screenname, true, false, false, delegate(UIScreenExchangeTicketStartUp screen)
		{
			screen.fromScreen = UIDialogExchangeTicket.FromScreen.Gacha;
			screen.indexCommonBack = 25;
			// Each gacha theme is cloned into the new screen's list rather than shared.
			foreach (APIResponseGachaTheme gachaTheme in gachaThemes)
			{
				screen.gachaThemes.Add(gachaTheme.Clone());
			}
		});
		if (!flag)
		{
			button_called = false;
		}
	}

	private void OnClick_News()
	{
		OpenDialogDetail("新規追加武具", "SsrTicketGachaDetail", gachaThemeId);
	}
}
