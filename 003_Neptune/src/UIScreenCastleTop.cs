/*
 * Runs the castle top screen. OnAwake sends one hidden batch of requests: a shop list for shops 16
 * and 17, and new-information flags for places 2, 3 and 4. It also starts loading the palace talk
 * master, and each finished load sets its own flag. Init picks the sky from the user's clock,
 * waits for both flags, turns the loaded data into badge toggles and loads one animator controller
 * per facility. OnShown then either replays the entry animation for a return visit, or fades the
 * logo and continues into the sub-tutorial or the greeting talk. The raid, coin and market click
 * handlers share m_isClick, and each clears its place's new flag on the server before navigating
 * when that flag is 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CounterBoard;
using DebugMode;
using Obderel.AGV;
using UnityEngine;

public class UIScreenCastleTop : UIScreen
{
	/// <summary>
	/// Time-of-day bucket returned by GetBgStatus; Init maps DAY_TIME, SUNSET and NIGHT to sky
	/// toggle indexes 0, 1 and 2.
	/// </summary>
	private enum BG_STATUS
	{
		DAY_TIME,
		NIGHT,
		SUNSET
	}

	[SerializeField]
	private GameObject EventBadgeRaid;

	[SerializeField]
	private GameObject TalkHideObj;

	[SerializeField]
	private GameObject SkipButton;

	[SerializeField]
	private GameObject TalkStartObj;

	[SerializeField]
	private UIPartsTalkCharaEx NaviChara;

	/// <summary>
	/// Length in seconds of the spring tweens on TalkStartObj at talk start and end, and of
	/// StartTalk's wait before its callback.
	/// </summary>
	[SerializeField]
	private float talkMoveTime = 0.3f;

	/// <summary>
	/// Local x that TalkStartObj slides to while a talk runs; EndTalk moves it back to 0.
	/// </summary>
	[SerializeField]
	private float talkMoveX = -127f;

	[SerializeField]
	private Vector3 talkZoom = new Vector3(1.2f, 1.2f, 1.2f);

	[SerializeField]
	private UICompositeToggle Toggle_PalaceSky;

	[SerializeField]
	private UICompositeToggle toggleRaid;

	[SerializeField]
	private UICompositeToggle toggleMedal;

	[SerializeField]
	private UICompositeToggle toggleMarket;

	[SerializeField]
	private UICompositeToggle toggleRaidLabel;

	[SerializeField]
	private UICompositeToggle toggleMedalLabel;

	[SerializeField]
	private UICompositeToggle toggleMarketLabel;

	[SerializeField]
	private UICompositeToggle toggleRaidLocked;

	[SerializeField]
	private UICompositeToggle toggleMedalLocked;

	[SerializeField]
	private UICompositeToggle toggleMarketLocked;

	/// <summary>
	/// Index toggles set from the per-place new values; the market one gets 2 when a limited
	/// exchange ticket item id is nonzero.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleRaidNew;

	[SerializeField]
	private UICompositeToggle toggleMedalNew;

	[SerializeField]
	private UICompositeToggle toggleMarketNew;

	[SerializeField]
	private Animator animRaidNew;

	[SerializeField]
	private Animator animMedalNew;

	[SerializeField]
	private Animator animMarketNew;

	[SerializeField]
	private UICompositeToggle Toggle_RaidNew;

	[SerializeField]
	private UICompositeToggle Toggle_MedalNew;

	[SerializeField]
	private UICompositeToggle Toggle_LimitBadge;

	[SerializeField]
	private UIPanel panelTitle;

	[SerializeField]
	private GameObject TalkButton;

	[SerializeField]
	private UIBannerSetting banner;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim;

	[SerializeField]
	private UICanvasWidgetBase canvasAnim2;

	[SerializeField]
	private UICanvasWidgetBase canvasLogo;

	/// <summary>
	/// Set in Init when the last screen-stack entry is one of the three facility screens; OnShown
	/// then treats the visit like isBacked and skips the logo fade.
	/// </summary>
	[HideInInspector]
	private bool isBackButton;

	/// <summary>
	/// Per-place new values kept after Init; a value of 1 makes the matching click handler clear
	/// the flag on the server before navigating.
	/// </summary>
	private int m_raidNewInfo;

	private int m_coinNewInfo;

	private int m_marketNewInfo;

	/// <summary>
	/// Blocks repeat taps in the raid, coin and market handlers; it is released only when the
	/// server update fails or returns result 0.
	/// </summary>
	private bool m_isClick;

	/// <summary>
	/// Set by the OnAwake callbacks; Init polls this and m_IsTextLoad before reading shop data.
	/// </summary>
	private bool m_IsLoad;

	private bool m_IsTextLoad;

	/// <summary>
	/// Sets the facility and label toggles to is_active and the locked toggle to the inverse;
	/// MedalToggle and MarketToggle do the same for their toggles.
	/// </summary>
	private void RaidToggle(bool is_active)
	{
		toggleRaid.booleanValue = is_active;
		toggleRaidLabel.booleanValue = is_active;
		toggleRaidLocked.booleanValue = !is_active;
	}

	private void MedalToggle(bool is_active)
	{
		toggleMedal.booleanValue = is_active;
		toggleMedalLabel.booleanValue = is_active;
		toggleMedalLocked.booleanValue = !is_active;
	}

	private void MarketToggle(bool is_active)
	{
		toggleMarket.booleanValue = is_active;
		toggleMarketLabel.booleanValue = is_active;
		toggleMarketLocked.booleanValue = !is_active;
	}

	protected override void OnAwake()
	{
		base.OnAwake();
		m_IsLoad = false;
		m_IsTextLoad = false;
		// Place ids 2, 3 and 4 here are the same ids Init maps to raid, coin and market, and
		// OnClick handlers send back as placeId.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		List<object> shopIds = new List<object>();
		shopIds.Add(16);
		shopIds.Add(17);
		APIRequestShopList aPIRequestShopList = new APIRequestShopList();
		aPIRequestShopList.shopType = 2;
		aPIRequestShopList.shopIdList = shopIds;
		requestList.Add(aPIRequestShopList);
		APIRequestShopNewInformation aPIRequestShopNewInformation = new APIRequestShopNewInformation();
		aPIRequestShopNewInformation.placeIds = new List<object>();
		aPIRequestShopNewInformation.placeIds.Add(2);
		aPIRequestShopNewInformation.placeIds.Add(3);
		aPIRequestShopNewInformation.placeIds.Add(4);
		requestList.Add(aPIRequestShopNewInformation);
		APIAgent.Instance.AccessHidden<uShopList>(requestList, delegate(uShopList res)
		{
			// Find returns null when a shop id is missing from the response; Init checks both
			// cached entries for null before reading products.
			RsSingleton<UISupporter>.Instance.RaibowOrbSR = res.exchange.Find((uShopListData x) => x.shopId == 16);
			RsSingleton<UISupporter>.Instance.RaibowOrbSSR = res.exchange.Find((uShopListData x) => x.shopId == 17);
			m_IsLoad = true;
		}, delegate
		{
		});
		// Loads the palace talk data alongside the shop request; InitTalk and StartTalk later use
		// the same event name.
		RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_palace_001", delegate
		{
			m_IsTextLoad = true;
		}));
	}

	protected override IEnumerator Init()
	{
		// Places the title panel 8 depth steps above maxDepth so it draws over the rest of this
		// screen's panels.
		panelTitle.depth = maxDepth + 8;
		canvasAnim.CanvasIn();
		canvasAnim2.CanvasIn();
		canvasLogo.CanvasIn();
		banner.gameObject.SetActive(true);
		UIFaceFooter.Instance.ReloadPocoSystem();
		m_isClick = false;
		isBackButton = false;
		// The last stack entry is read as the previous screen; a match against any of the three
		// facility screens marks a return.
		string prev_screen = RsGUIManager.screenStack[RsGUIManager.screenStack.Count - 1];
		if (prev_screen.CompareTo("Town/UIScreenCoinExchangeTop") == 0 || prev_screen.CompareTo("Town/UIScreenBlackMarketTop") == 0 || prev_screen.CompareTo("Town/UIScreenMonsterSubjugationTop") == 0)
		{
			isBackButton = true;
		}
		bool _isNormal = false;
		if (masterDataManager.Instance.UserGuildbattleEntryInfo != null)
		{
			if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
			{
				_isNormal = true;
			}
			else
			{
				_isNormal = true;
			}
		}
		else
		{
			_isNormal = true;
		}
		if (_isNormal && Toggle_PalaceSky != null)
		{
			// If dateTime does not parse, TryParse leaves time at DateTime.MinValue, hour 0, so
			// GetBgStatus returns NIGHT and the sky index becomes 2.
			string dateTime = masterDataManager.Instance.UserTime.dateTime;
			DateTime time = default(DateTime);
			DateTime.TryParse(dateTime, out time);
			switch (GetBgStatus(time))
			{
			case BG_STATUS.DAY_TIME:
				Toggle_PalaceSky.indexValue = 0;
				break;
			case BG_STATUS.SUNSET:
				Toggle_PalaceSky.indexValue = 1;
				break;
			case BG_STATUS.NIGHT:
				Toggle_PalaceSky.indexValue = 2;
				break;
			}
		}
		yield return null;
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001, 1f);
		RaidToggle(true);
		MedalToggle(true);
		MarketToggle(true);
		// Polls once per frame until both the shop request and the talk master load have reported
		// in.
		while (!m_IsLoad || !m_IsTextLoad)
		{
			yield return null;
		}
		int _isRaid = 0;
		int _isCoin = 0;
		int _isMarket = 0;
		// Reads each place's new value; a place absent from the list keeps 0, and a repeated place
		// keeps its last value.
		foreach (uShopNewInformationData _data in masterDataManager.Instance.ShopNewInformation.placeList)
		{
			switch (_data.place)
			{
			case 2:
				_isRaid = _data.isNew;
				break;
			case 3:
				_isCoin = _data.isNew;
				break;
			case 4:
				_isMarket = _data.isNew;
				break;
			}
		}
		// The server's market value is stored before the limit-ticket override, so
		// OnClick_BlackMarcket still sees 1 and clears the real flag even when the badge shows 2.
		m_marketNewInfo = _isMarket;
		if (RsSingleton<UISupporter>.Instance.GetExchangeTicketLimitItemId() != 0)
		{
			_isMarket = 2;
		}
		// Each loop stops at the first product with isNew 1, otherwise ends holding the last
		// product's value: [0,1,0] gives 1 and [0,0] gives 0.
		int _isSR = 0;
		int _isSSR = 0;
		uShopListData shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
		if (shop_list != null && shop_list.productList.Count > 0)
		{
			foreach (uShopListProductList product in shop_list.productList)
			{
				_isSR = product.isNew;
				if (_isSR == 1)
				{
					break;
				}
			}
		}
		shop_list = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
		if (shop_list != null && shop_list.productList.Count > 0)
		{
			foreach (uShopListProductList product2 in shop_list.productList)
			{
				_isSSR = product2.isNew;
				if (_isSSR == 1)
				{
					break;
				}
			}
		}
		// The raid badge comes only from the two orb shops and replaces the place-2 value read
		// above; m_raidNewInfo also takes this result.
		if (_isSR == 1 || _isSSR == 1)
		{
			_isRaid = 1;
		}
		else
		{
			_isRaid = 0;
		}
		LogHelper.Log("dev_log @@@@@ _isSR : " + _isSR);
		LogHelper.Log("dev_log @@@@@ _isSSR : " + _isSSR);
		LogHelper.Log("dev_log @@@@@ _isRaid : " + _isRaid);
		if (toggleRaidNew != null)
		{
			toggleRaidNew.indexValue = _isRaid;
		}
		if (toggleMedalNew != null)
		{
			toggleMedalNew.indexValue = _isCoin;
		}
		if (toggleMarketNew != null)
		{
			toggleMarketNew.indexValue = _isMarket;
		}
		// The boolean toggles light only on an exact value: 1 for raid and coin, 2 for the market
		// limit badge.
		if (Toggle_RaidNew != null)
		{
			Toggle_RaidNew.booleanValue = _isRaid == 1;
		}
		if (Toggle_MedalNew != null)
		{
			Toggle_MedalNew.booleanValue = _isCoin == 1;
		}
		if (Toggle_LimitBadge != null)
		{
			Toggle_LimitBadge.booleanValue = _isMarket == 2;
		}
		// Each animator gets its loaded controller, and while it is still enabled its object is
		// turned off for one frame and back on, restarting it with that controller.
		if (animRaidNew != null)
		{
			animRaidNew.enabled = true;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync("PalaceAnim_Lapis", delegate(RuntimeAnimatorController x)
			{
				animRaidNew.runtimeAnimatorController = x;
			});
			if (animRaidNew.enabled)
			{
				animRaidNew.gameObject.SetActive(false);
				yield return null;
				animRaidNew.gameObject.SetActive(true);
			}
		}
		if (animMedalNew != null)
		{
			animMedalNew.enabled = true;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync("PalaceAnim_Guy", delegate(RuntimeAnimatorController x)
			{
				animMedalNew.runtimeAnimatorController = x;
			});
			if (animMedalNew.enabled)
			{
				animMedalNew.gameObject.SetActive(false);
				yield return null;
				animMedalNew.gameObject.SetActive(true);
			}
		}
		if (animMarketNew != null)
		{
			animMarketNew.enabled = true;
			yield return RsSingleton<RsAssetManager>.Instance.LoadAsync("PalaceAnim_Rodori", delegate(RuntimeAnimatorController x)
			{
				animMarketNew.runtimeAnimatorController = x;
			});
			if (animMarketNew.enabled)
			{
				animMarketNew.gameObject.SetActive(false);
				yield return null;
				animMarketNew.gameObject.SetActive(true);
			}
		}
		// Stored only after the animator loads; until then these fields are 0 and the raid and
		// coin handlers navigate without clearing the flag.
		m_raidNewInfo = _isRaid;
		m_coinNewInfo = _isCoin;
	}

	/// <summary>
	/// Buckets by hour: 16 to 18 is SUNSET, 19 to 23 and 0 to 5 are NIGHT, 6 to 15 is DAY_TIME; for
	/// example 18:59 gives SUNSET and 05:30 gives NIGHT.
	/// </summary>
	private BG_STATUS GetBgStatus(DateTime time)
	{
		if (time.Hour >= 16 && time.Hour < 19)
		{
			return BG_STATUS.SUNSET;
		}
		if (time.Hour >= 19)
		{
			return BG_STATUS.NIGHT;
		}
		if (time.Hour < 6)
		{
			return BG_STATUS.NIGHT;
		}
		return BG_STATUS.DAY_TIME;
	}

	public void BootAsDebug(string debugTalkName)
	{
	}

	protected override void OnFocusIn()
	{
		if (masterDataManager.Instance.Mypage == null || masterDataManager.Instance.Mypage.userNewsCountList == null)
		{
			return;
		}
	}

	/// <summary>
	/// Waits waitSec seconds, then hides the loading barrier with no fade time.
	/// </summary>
	private IEnumerator FadeIn(float waitSec, bool isWhiteFadeIn)
	{
		LogHelper.Log("UIScreenTownTop.FadeIn() previous = " + RsGUIManager.PreviousScreen);
		LogHelper.Log("UIScreenTownTop.FadeIn() waitSec = " + waitSec);
		yield return new WaitForSeconds(waitSec);
		UIDialogLoadingBarrier.HideDialog(0f);
	}

	private void FadeCompleteCallback()
	{
	}

	/// <summary>
	/// Only ever turns the raid badge on, once the news count reports any new raid gacha lineup; it
	/// reads Mypage without a null check.
	/// </summary>
	private void CheckBadge()
	{
		if (!EventBadgeRaid.activeSelf && masterDataManager.Instance.Mypage.userNewsCountList.newRaidGachaLineup > 0)
		{
			EventBadgeRaid.SetActive(true);
		}
	}

	protected override void OnShown()
	{
		base.OnShown();
		// The autoplay started here is finished by StartInitAnim, or directly by checkSubTutorial
		// when the sub-tutorial runs.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		UIDialogLoadingBarrier.HideDialog(0f);
		// A return visit skips the logo and the greeting talk and shows the talk button at once; a
		// fresh entry fades the logo and then checks the sub-tutorial.
		if (isBacked || isBackButton)
		{
			canvasLogo.CanvasOut();
			RsUtil.StartCoroutineSafe(this, StartInitAnim());
			TalkButton.SetActive(true);
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, FadeLogo());
		}
	}

	/// <summary>
	/// Fades the logo in, holds it for one second, fades it out, hides it, then hands over to
	/// checkSubTutorial.
	/// </summary>
	private IEnumerator FadeLogo()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeIn());
		yield return new WaitForSeconds(1f);
		yield return RsUtil.StartCoroutineSafe(this, canvasLogo.FadeOut());
		canvasLogo.CanvasOut();
		RsUtil.StartCoroutineSafe(this, checkSubTutorial());
	}

	/// <summary>
	/// Starts both canvas fades together but waits only for the second, then 0.6 seconds more,
	/// before finishing autoplay.
	/// </summary>
	private IEnumerator StartInitAnim()
	{
		RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
		yield return RsUtil.StartCoroutineSafe(this, canvasAnim2.FadeIn(false));
		yield return new WaitForSeconds(0.6f);
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private IEnumerator checkSubTutorial()
	{
		// While the castle sub-tutorial is pending, the tutorial talk replaces the greeting and
		// the banner stays hidden until EndTalk shows it again.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.CASTLE_TOP))
		{
			RsSingleton<UISupporter>.Instance.FinishAutoPlay();
			SubTutorialTalk();
			banner.gameObject.SetActive(false);
			yield break;
		}
		banner.gameObject.SetActive(true);
		// The greeting talk, footer initialization and face hide run after the entry animation has
		// finished.
		if (!isBacked)
		{
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());
			UIDialogLoadingBarrier.HideDialog(0f);
			InitTalk();
			UIFaceFooter.Instance.FinishInitialize();
			RsGUIManager.HideFace(true);
		}
		else
		{
			yield return RsUtil.StartCoroutineSafe(this, StartInitAnim());
			UIDialogLoadingBarrier.HideDialog(0f);
		}
	}

	protected override void OnHideNextShownBefore()
	{
		base.OnHideNextShownBefore();
		// Destroys any talk still running before the next screen is shown.
		RsSingleton<TalkManager>.Instance.DestroyTalk();
	}

	private void OnClick_Raid()
	{
		if (!m_isClick)
		{
			m_isClick = true;
			// With a pending new flag, place 2 is cleared on the server first; a nonzero result
			// navigates, while result 0 or a failure releases m_isClick for another tap.
			if (m_raidNewInfo == 1)
			{
				APIRequestShopNewInformationUpdate aPIRequestShopNewInformationUpdate = new APIRequestShopNewInformationUpdate();
				// placeId is a string, so the number is appended to an empty string, giving "2".
				aPIRequestShopNewInformationUpdate.placeId = string.Empty + 2;
				APIAgent.Instance.Access(aPIRequestShopNewInformationUpdate, delegate(APIResponseShopNewInformationUpdate res)
				{
					if (res.result != 0)
					{
						RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop");
					}
					else
					{
						m_isClick = false;
					}
				}, delegate
				{
					m_isClick = false;
				});
			}
			else
			{
				RsGUIManager.ReqScreen("Town/UIScreenMonsterSubjugationTop");
			}
		}
	}

	private void OnClick_BlackMarcket()
	{
		if (!m_isClick)
		{
			m_isClick = true;
			if (m_marketNewInfo == 1)
			{
				APIRequestShopNewInformationUpdate aPIRequestShopNewInformationUpdate = new APIRequestShopNewInformationUpdate();
				aPIRequestShopNewInformationUpdate.placeId = string.Empty + 4;
				APIAgent.Instance.Access(aPIRequestShopNewInformationUpdate, delegate(APIResponseShopNewInformationUpdate res)
				{
					if (res.result != 0)
					{
						// When the market is released and its sub-tutorial is pending, the opening
						// scene plays instead of the market screen; the no-flag branch below
						// applies the same check.
						if (RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET))
						{
							RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_BlackMarket();
						}
						else
						{
							RsGUIManager.ReqScreen("Town/UIScreenBlackMarketTop");
						}
					}
					else
					{
						m_isClick = false;
					}
				}, delegate
				{
					m_isClick = false;
				});
			}
			else if (RsSingleton<TutorialManager>.Instance.CheckBlackMarketRelease() && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BLACK_MARKET))
			{
				RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_BlackMarket();
			}
			else
			{
				RsGUIManager.ReqScreen("Town/UIScreenBlackMarketTop");
			}
		}
	}

	private void OnClick_Smith()
	{
		// Not guarded by m_isClick, unlike the three facility handlers.
		RsGUIManager.ReqScreen("UIScreenSmithTop");
	}

	/// <summary>
	/// Same flow as OnClick_Raid, using m_coinNewInfo, place 3 and the coin exchange screen.
	/// </summary>
	private void OnClick_CoinPark()
	{
		if (!m_isClick)
		{
			m_isClick = true;
			if (m_coinNewInfo == 1)
			{
				APIRequestShopNewInformationUpdate aPIRequestShopNewInformationUpdate = new APIRequestShopNewInformationUpdate();
				aPIRequestShopNewInformationUpdate.placeId = string.Empty + 3;
				APIAgent.Instance.Access(aPIRequestShopNewInformationUpdate, delegate(APIResponseShopNewInformationUpdate res)
				{
					if (res.result != 0)
					{
						RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop");
					}
					else
					{
						m_isClick = false;
					}
				}, delegate
				{
					m_isClick = false;
				});
			}
			else
			{
				RsGUIManager.ReqScreen("Town/UIScreenCoinExchangeTop");
			}
		}
	}

	private void OnClick_Shop()
	{
		RsGUIManager.ReqDialog("Others/UIDialogShop");
	}

	private void OnClick_Item()
	{
		RsGUIManager.ReqDialog("Others/UIDialogItemList");
	}

	private void OnClick_Menu()
	{
		RsGUIManager.ReqDialog("Others/UIDialogMenu");
	}

	private void OnClick_Talk()
	{
		// Runs the talk intro and then starts the talk key START.
		RsUtil.StartCoroutineSafe(this, StartTalk(delegate
		{
			StartTalkInitEnd("START");
		}));
	}

	private IEnumerator StartTalk(string TalkKey)
	{
		StartTalk(delegate
		{
			StartTalkInitEnd(TalkKey);
		});
		yield break;
	}

	private IEnumerator StartTalk(Action Callback)
	{
		// Hides the footer and turns on its guard collider; EndTalk reverses both.
		UIFaceFooter.Instance.SetGuardCollider(true);
		UIFaceFooter.Instance.ReqHide(true);
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		// A pending castle sub-tutorial loads the tutorial talk data with no skip button;
		// otherwise the palace data is used and SkipButton is registered.
		if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.CASTLE_TOP))
		{
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
		}
		else
		{
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_palace_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
			RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);
		}
		if (TalkHideObj != null)
		{
			TalkHideObj.SetActive(false);
		}
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		// Waits for the tween length plus one extra frame, so Callback starts the talk once
		// TalkStartObj is in place.
		yield return new WaitForSeconds(talkMoveTime);
		yield return null;
		if (Callback != null)
		{
			Callback();
		}
	}

	private void StartTalkInitEnd(string TalkKey)
	{
		// EndTalk runs when the talk finishes and undoes StartTalk's changes.
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, delegate
		{
			EndTalk();
		}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET);
	}

	/// <summary>
	/// Restores TalkHideObj, tweens TalkStartObj back to x 0 and scale 1, and shows the footer and
	/// banner again.
	/// </summary>
	private void EndTalk()
	{
		if (TalkHideObj != null)
		{
			TalkHideObj.SetActive(true);
		}
		float x = 0f;
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", x, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		UIFaceFooter.Instance.ReqShow(true);
		UIFaceFooter.Instance.SetGuardCollider(false);
		banner.gameObject.SetActive(true);
	}

	private void InitTalk()
	{
		int exchangeTicketLimitItemId = RsSingleton<UISupporter>.Instance.GetExchangeTicketLimitItemId();
		// With no limited ticket, one of INIT_1 to INIT_4 is picked; integer Random.Range excludes
		// its max, so talkIndex is 0 to 3.
		if (exchangeTicketLimitItemId == 0)
		{
			int talkIndex = UnityEngine.Random.Range(0, 4);
			string talkKey = "INIT_" + (talkIndex + 1);
			RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
			RsSingleton<TalkManager>.Instance.CloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_palace_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
			RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
			RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
			RsSingleton<TalkManager>.Instance.StartTalk(talkKey, delegate
			{
				// The talk button appears only once the greeting talk ends.
				TalkButton.SetActive(true);
			}, TalkCommand.POSITION.CASTLE, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true);
			RsSingleton<TalkManager>.Instance.DisableAllColisiton();
		}
		else
		{
			// Otherwise the LIMIT_TICKET talk plays, with the ticket item's title substituted for
			// ITEM_NAME.
			ItemData itemData = masterDataManager.Instance.GetItemData(exchangeTicketLimitItemId);
			string talkKey = "LIMIT_TICKET";
			RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
			RsSingleton<TalkManager>.Instance.CloseTalk();
			RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_palace_001");
			RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "NOAH");
			RsSingleton<TalkManager>.Instance.AddMacro("ITEM_NAME", itemData.ItemTitle);
			RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
			RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);
			RsSingleton<TalkManager>.Instance.StartTalk(talkKey, delegate
			{
				TalkButton.SetActive(true);
			}, TalkCommand.POSITION.CASTLE, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true);
			RsSingleton<TalkManager>.Instance.DisableAllColisiton();
		}
	}

	private void SubTutorialTalk()
	{
		// After the intro, plays the castle sub-tutorial talk; when it ends, the screen is
		// restored and the sub-tutorial is reported done.
		RsUtil.StartCoroutineSafe(this, StartTalk(delegate
		{
			RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_CASTLE_TOP_001", delegate
			{
				EndTalk();
				TutorialManager.SUB_TUTORIAL_ID iD = TutorialManager.SUB_TUTORIAL_ID.CASTLE_TOP;
				RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(iD, delegate
				{
					// These run only after the server confirms the sub-tutorial end; StartInitAnim
					// also finishes the autoplay left running.
					TalkButton.SetActive(true);
					RsUtil.StartCoroutineSafe(this, StartInitAnim());
				});
			}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET);
		}));
	}
}
