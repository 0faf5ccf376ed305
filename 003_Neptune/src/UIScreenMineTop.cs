/*
 * Builds and drives the event top screen for the mine event. Init runs as a coroutine before the
 * screen is shown. It resolves the banner and movie ids, fills the date range, reward and
 * daily-progress widgets, and picks the playable, daily-end or event-end layout by testing the
 * server user time against the event window. OnShown then starts at most one follow-up: the daily
 * reward dialog if Init found one pending, otherwise a help web view shown once per banner.
 * OnClick_OP and OnClick_BannerButton share the m_isInput flag, so only one of them can fire per
 * screen instance. The navigator talk runs StartTalk, then StartTalkInitEnd, then EndTalk from the
 * talk's end callback, moving TalkStartObj out and back.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using FlatBuffers;
using Master;
using CommonEnum;
using System.Linq;

public class UIScreenMineTop : UIScreen
{
	#region Enums
	/// <summary>
	/// Values are written to toggleQuest.indexValue, so their order must match that toggle's
	/// states; Init sets PLAYABLE or DAILY_END inside the event window and EVENT_END outside it.
	/// </summary>
	public enum QuestPlayableState
	{
		DAILY_END,
		PLAYABLE,
		EVENT_END,
		MAX,
	}
	
	public enum EventState
	{
		OPEN,
		LAST_DAY,
		EVENT_END,
		MAX,
	}
	#endregion
	
	private UIPartsPocoSystem poco;
	private UIPartsCommonBack commonBack;
	[SerializeField] private GameObject objectDayRoot;
	[SerializeField] private UILabel labelDay;
	[SerializeField] private UICompositeToggle toggleQuest;
	[SerializeField] private GameObject ObjReward;
	[SerializeField] private UITexture textureReward;
	[SerializeField] private UILabel labelClearReward;
	[SerializeField] private UISprite spriteGet;
	[SerializeField] private UICompositeToggle toggleTodayComp;
	[SerializeField] private UILabel labelTodayLeftNum;
	/// <summary>
	/// One toggle per daily find slot; SetReward sets entry i to true when i is at or above the
	/// day's find count.
	/// </summary>
	[SerializeField] private UICompositeToggle[] todayHistory;
	[SerializeField] private UIPanel pocoFooter;
	[SerializeField] private UICompositeToggle dragOnToggle;
	[SerializeField] private UIDragDrawer dragDrawer;
	[SerializeField] private AnimationTransformController animController;
	[SerializeField] private UIPartsStatusAP statusAP;
	[SerializeField] private UIPartsStatusRank statusRank;
	
	[SerializeField] private UIPartsCountDownTimer PartsTimer;
	
	[SerializeField] private UITexture bannerTex;

	[SerializeField] private UIWidget todayMineWidget;
	[SerializeField] private UITexture mineCloseTexture;
	[SerializeField] private ParticleActivation effectQuestBtn;
	[SerializeField] private ParticleActivation effectToday;


	[SerializeField] private UIWidget eventEndInfomationWidget;
	[SerializeField] private UIPartsTalkCharaEx naviChara_EventEnd;
	[SerializeField] private UICompositeToggle toggleNoahEnd;
	[SerializeField] private UILabel labelEndText;

	// イベント一覧API用
	private List<APIResponseSystemBannerListData> m_bannerList;

	/// <summary>
	/// Set by OnClick_OP and OnClick_BannerButton and never cleared in this class, so once either
	/// has fired, both ignore every later click on this instance.
	/// </summary>
	private bool m_isInput;
	/// <summary>
	/// Read once in Init; it decides whether OnShown opens the reward dialog and whether SetReward
	/// hides spriteGet so co_DailyReward can animate it in.
	/// </summary>
	private bool m_dailyReward = false;
	// Button EventState
	private EventState state;

	//トークルーム前に表示するWebViewを出すか
	private bool isDispWebview = false;

	/// <summary>
	/// Taken in Init from the local movie master entry whose id matches the banner's displayData1;
	/// OnClick_OP plays opMovieId.
	/// </summary>
	private int opMovieId = 0;
	private int edMovieId = 0;

	[SerializeField, Header("Talk")] private GameObject TalkButton;
	[SerializeField] private GameObject TalkHideObj;
	[SerializeField] private GameObject SkipButton;
	[SerializeField] private UIPartsTalkCharaEx NaviChara;
	[SerializeField] private GameObject TalkStartObj;
	/// <summary>
	/// Duration, local x and uniform scale that StartTalk tweens TalkStartObj to; EndTalk returns
	/// it to x 0 and scale 1 over the same duration.
	/// </summary>
	[SerializeField] private float talkMoveTime = 0.3f;
	[SerializeField] private float talkMoveX = -203f;
	[SerializeField] private float talkScale = 1.08f;

	/// <summary>
	/// Runs as a coroutine before the screen is shown; the early yield break after InitFailed
	/// leaves every widget below unset.
	/// </summary>
	protected override IEnumerator Init()
	{

		// Falls back to the last tapped banner, so the later reads of bannerId and displayData1
		// use that banner when no mine banner was stored.
		if (masterDataManager.eventWork.BannerData_Mine == null)
		{
			masterDataManager.eventWork.BannerData_Mine = masterDataManager.eventWork.TapBannerData;
		}

		//ゲーム中にOMC通信で新規の映像再生が可能なので座標が狂わないための対策をイベント内周りに入れる
		//※座標の処理が入ると狂うタイミング(アプリを再起動をさせるための処理が入る)があるので処理をスキップさせて
		//　リロードをさせる
		if (RsSingleton<UISupporter>.Instance.CheckPlayEventMovie())
		{
			InitFailed();
			RsGUIManager.CameraFadeBlackOut(0f, null, true);
			yield break;
		}


		//イベント映像データを取得する
		EventLocalMovieData movie = null;

		// movie stays null when there is no banner or no master entry matches, which selects the
		// fallback ids below.
		if (masterDataManager.eventWork.BannerData_Mine != null)
		{
			movie = masterDataManager.Instance.MasterEventLocalMovieList.Find (
				x => x. EventLocalMovieId ==
				     masterDataManager.eventWork.BannerData_Mine.displayData1);
		}

		//イベント映像データが取得できたかどうかで代替の値をIDに入れる判定を行う
		if (movie != null)
		{
			//取得した映像IDを入れる
			opMovieId = movie.OpId1st;
			edMovieId = movie.EdId;
		}
		else
		{
			//代わりがない場合の仮のID
			opMovieId = 70001;
			edMovieId = 0;
		}

		// Blocks input during setup; OnShown hides this Forefront barrier again.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001, 1, true, 1f);
		
		DateTime startTime = UIMine.GetStartDate();
		DateTime endTime = UIMine.GetEndDate();
		if (labelDay)
		{
			labelDay.text = UISupporter.GetDateStringMDH(startTime) + " ～ " + UISupporter.GetDateStringMDH(endTime);
		}
		if (labelEndText)
		{
			labelEndText.text = masterDataManager.Instance.MessageForKey("MINE_TOP_EVENT_END_TEXT");
		}
		
		m_dailyReward = UIMine.GetDailyReward();
		
		poco = UIPartsPocoSystem.Create(pocoFooter, true);
		commonBack = UIPartsCommonBack.Create(pocoFooter, false, null);
		commonBack.ForceSetButton("UIScreenLoginBonus", 1);
		
		
		// The null check keeps this from throwing when the reward list was never created.
		if(RsSingleton<BattleManager>.Instance.getMineRewardsList != null &&
		   RsSingleton<BattleManager>.Instance.getMineRewardsList.Count != 0)
		{
			RsSingleton<BattleManager>.Instance.getMineRewardsList.Clear();
		}

		//開催中かつ未表示ならイベントトップのWebViewを表示する
		isDispWebview = false;

		// Parsed from the server user time rather than the device clock; this one value drives
		// both window checks below.
		DateTime nowTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
		// The web view is queued only while the event is running and the saved flag for this
		// banner is still false; co_WaitUIAnimation then sets the flag, so it appears once per
		// banner.
		if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, UIMine.GetStartDateStr(), UIMine.GetEndDateStr(), 0,
			    false) &&
		    !RsSingleton<SaveDataManager>.Instance.GetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_Mine
			    .bannerId))
		{
			isDispWebview = true;
		}

		// トークファイルの読み込み待ち
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_alloymine_fukidashi", null));

		//終了フラグの初期化
		bool isNoahEnd = false;
		
		// Same window test as above; inside it only the quest button state changes, outside it the
		// whole event-end layout is applied.
		if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, UIMine.GetStartDateStr(), UIMine.GetEndDateStr(), 0,
			    false))
		{
			if (UIMine.EnableQuestFromEvent())
			{
				toggleQuest.indexValue = (int)QuestPlayableState.PLAYABLE;
			}
			else
			{
				toggleQuest.indexValue = (int)QuestPlayableState.DAILY_END;
			}

			DateTime now = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
			DateTime nextDayTime;
			// Daily reset is treated as 05:00. At 03:20 on the 10th the timer runs to 05:00 on the
			// 10th; at 18:00 on the 10th it runs to 05:00 on the 11th. AddDays carries month and
			// year ends.
			if (now.Hour < 5)
			{
				nextDayTime = new DateTime(now.Year, now.Month, now.Day, 5, 0,
					0);
			}
			else
			{
				DateTime nextDayBuf = now.AddDays(1);
				nextDayTime = new DateTime(nextDayBuf.Year, nextDayBuf.Month, nextDayBuf.Day,
					5, 0, 0);
			}

			// On the last day the countdown stops at the event end instead of the next reset.
			if (nextDayTime.CompareTo(endTime) >= 0) nextDayTime = endTime;
			PartsTimer.SetEndTime(nextDayTime);

			// Stays 0 when worldStatus is null, and is passed to SetReward as the day's find
			// count.
			int loopNum = 0;
			if (masterDataManager.Instance.MineQuestList.worldStatus != null)
				loopNum = masterDataManager.Instance.MineQuestList.worldStatus.loopNum;

			SetReward(loopNum);
		}
		else
		{
			toggleQuest.indexValue = (int)QuestPlayableState.EVENT_END;

			//終了表示にする
			ShowUIEventEnd();
			
			// isNoahEnd is true only in this branch; it is copied to toggleNoahEnd only if that
			// toggle is assigned.
			isNoahEnd = true;
		}

		//終了フラグをトグルに設定する
		if (toggleNoahEnd)
		{
			toggleNoahEnd.booleanValue = isNoahEnd;
		}

		statusAP.UpdateStatusAP();
		statusRank.UpdateStatusRank();
	}
	
	/// <summary>
	/// Hides the quest, reward, today, date and talk widgets and both effects, shows the closed
	/// texture and end information, then refreshes AP and rank. Called from Init, and from
	/// OnClick_Quest when the event ends while the screen is open.
	/// </summary>
	private void ShowUIEventEnd()
	{
		//イベントクエスト表示を変える
		toggleQuest.gameObject.SetActive(false);
		ObjReward.SetActive(false);
		todayMineWidget.gameObject.SetActive(false);
		objectDayRoot.gameObject.SetActive(false);
		TalkButton.gameObject.SetActive(false);
		effectQuestBtn.gameObject.SetActive(false);
		effectToday.gameObject.SetActive(false);
		mineCloseTexture.gameObject.SetActive(true);
		eventEndInfomationWidget.gameObject.SetActive(true);
		
		statusAP.UpdateStatusAP();
		statusRank.UpdateStatusRank();
	}

	protected override void OnShow()
	{
		if(animController != null)
		{
			// The transform animation starts before base.OnShow runs.
			animController.AnimationSequence();
		}

		base.OnShow();
	}
	
	protected override void OnShown()
	{
		base.OnShown();
		// The daily reward takes priority: when both are pending, the web view is not opened on
		// this showing and its saved flag stays false.
		if (m_dailyReward)
		{
			RsUtil.StartCoroutineSafe(this, co_DailyReward());
		}
		else if (isDispWebview)
		{
			//ウェブビューを開く際にスキップを無効にする(自動再生でWebView出しはシナリオ、トレジャーを限定的に行うようにする)
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			//アニメーションが終わるのを待ってからイベントの告知を行う
			RsUtil.StartCoroutineSafe(this, "co_WaitUIAnimation", null);
		}

		// Releases both barriers, including the Forefront one raised at the start of Init.
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
	}

	/// <summary>
	///	WebView起動の更新を終了する
	/// </summary>
	private IEnumerator co_WaitUIAnimation()
	{
		// A fixed two-second delay, not tied to any animation callback.
		yield return new WaitForSeconds(2.0f);

		OnClick_MineHelp();

		//押したことにして更新させないようにする
		RsSingleton<SaveDataManager>.Instance.SetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_Mine.bannerId,true);
		// Saved immediately, so the flag persists even if the screen is left before anything else
		// saves.
		RsSingleton<SaveDataManager>.Instance.Save();

		isDispWebview = false;

		//スキップを有効にする(スキップ無効は表示したらは戻すようにする)
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// Records the find count before showing today's reward in the common reward dialog, then polls
	/// each frame until the dialog reference is null before animating the stamp in.
	/// </summary>
	private IEnumerator co_DailyReward()
	{
		UIMine.BeforeFoundCount = UIMine.AlloyFindCount();
		ExtendRewardData todayReward = UIMine.GetTodayReward();
		
		UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, null, null);
		dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		dialog.SetRewardData(todayReward.ConvartRewardData());
		dialog.DirectTitle = "合金鉱山デイリー報酬獲得";
		while (dialog != null) yield return null;
		
		spriteGet.gameObject.SetActive(true);
		Vector3 gotScale = spriteGet.transform.localScale;
		// The stamp starts at three times its resting scale and fully transparent, then tweens to
		// its resting scale and alpha 1 over one second.
		Vector3 stanbyScale = gotScale * 3;
		float stanbyAlpha = 0;
		spriteGet.transform.localScale = stanbyScale;
		spriteGet.alpha = stanbyAlpha;
		TweenScale.Begin(spriteGet.gameObject, 1, gotScale);
		TweenAlpha.Begin(spriteGet.gameObject, 1, 1);
	}
	
	/// <summary>
	/// findNum is the day's find count. With DailyFoundNumMax 3 and findNum 1, todayReached is
	/// false and the label reads 2. Toggle 0 is set false, and toggles 1 and above are set true.
	/// </summary>
	private void SetReward(int findNum)
	{
		LogHelper.LogWarning("### Mine FindNum : " + findNum);
		// Reaching or passing the daily maximum marks the day complete, grays the reward texture
		// and hides the quest button effect.
		bool todayReached = UIMine.DailyFoundNumMax <= findNum;
		for(int i = 0; i < todayHistory.Length; i++)
		{
			bool today = findNum <= i;
			todayHistory[i].booleanValue = today;
		}

		// With a pending daily reward the stamp stays hidden here, so co_DailyReward can animate
		// it in after the dialog closes.
		if (m_dailyReward)
		{
			spriteGet.gameObject.SetActive(false);
		}
		else
		{
			spriteGet.gameObject.SetActive(todayReached);
		}
		toggleTodayComp.booleanValue = todayReached;
		if (todayReached)
		{
			effectQuestBtn.gameObject.SetActive(false);
			textureReward.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
		}
		int leftNum = UIMine.DailyFoundNumMax - findNum;
		labelTodayLeftNum.text = leftNum.ToString();

		ExtendRewardData todayReward = UIMine.GetTodayReward();
		// A null reward hides the reward object; otherwise the texture loads asynchronously and
		// the label shows the reward name, a multiplication sign and the amount.
		if(todayReward != null)
		{
			ObjReward.SetActive(true);
			AssetSupport.LoadTextureAsync(textureReward, todayReward.AssetCategoryId, todayReward.AssetValue, 0, true, true);
			string assetName = AssetSupport.GetRewardName(todayReward.AssetCategoryId, todayReward.AssetValue);
			labelClearReward.text = assetName + "×" + todayReward.AssetNum.ToString();
		}
		else
		{
			ObjReward.SetActive(false);
		}
	}

	/// <summary>
	/// Checks for the event end at click time because the screen can stay open past it; an ended
	/// event shows an alert and the end layout instead of starting the quest.
	/// </summary>
	private void OnClick_Quest()
	{
		//終了の差引を行いボタン処理を弾く
		if (RsSingleton<BattleManager>.Instance.CheckEventEnd(BattleManager.QUEST_TYPE.MINE_BEFORE))
		{
			//終了alert
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, null);

			//終了表示
			ShowUIEventEnd();
		}
		else
		{
			UIMine.GotoMineBeforeQuest();
		}
	}

	public void OnClick_QuestSelect()
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		// EndTakeName is cleared only when the world select dialog was actually created.
		if (RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect", true, null, null, false) != null)
		{
			RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
		}
	}

	public override void OnClick_BackButton()
	{
		UISupporter.ReqScreenMyPage(null);
	}

	private void OnClick_EnableDrag()
	{
		dragDrawer.Opened = true;
	}

	private void OnCompleteDrag()
	{
		// Flips the toggle on every completed drag, so it alternates with each open and close.
		dragOnToggle.booleanValue = !dragOnToggle.booleanValue;
	}

	private void OnClick_DisableDrag()
	{
		dragDrawer.Opened = false;
	}

	void OnClick_MineHelp()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=AlloyMineInfo&worldCategory=minebefore&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	void OnClick_History()
	{
		RsGUIManager.ReqDialog("Mine/UIDialogMineHistory", true, null, null, false);
	}
	/// <summary>
	/// Makes this screen's panel transparent before playing the opening movie, passing this
	/// screen's path to PlayOp along with the movie id.
	/// </summary>
	void OnClick_OP()
	{
		if (m_isInput) return;
		m_isInput = true;

		UIPanel panel = gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0;
		}
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { opMovieId }, "Mine/UIScreenMineTop", null);
	}
	void OnClick_ClearRewardList()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=AlloyMineReward&worldCategory=minebefore&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// The id and web view path come from the delegate bound in cbSuccessForAPI; an id of 0 is
	/// replaced before transitioning.
	/// </summary>
	private void OnClick_BannerButton(int _val,string webViewPath)
	{
		//0の場合の対策
		if (_val == 0)
		{
			_val = 1491; //合金鉱山イベントのトップ画面。フォールバックに使われるようにしておく
		}
			
		// 連打対策
		if (m_isInput) return;
		m_isInput = true;
			
		TimelineManager.ReqTransitionFromIdOrWebViewPath(_val
			, null
			, webViewPath
		);
	}

	// Banner for
	private void cbSuccessForAPI(APIResponseSystemBannerList res)
	{
		// Uses only the first banner whose display window contains the current time. Its material
		// is loaded by the event id padded to three digits, so 7 becomes 007. Its redirect id and
		// web view path are then bound as click parameters, and the break skips all later banners.
		m_bannerList = res.bannerList;
		foreach (var item in m_bannerList)
		{
			DateTime startDate = DateTime.Parse(item.displayStartTime);
			DateTime endDate = DateTime.Parse(item.displayEndTime);

			// Uses the device clock, unlike Init, which uses the server user time.
			if (startDate <= DateTime.Now && endDate > DateTime.Now)
			{
				bannerTex.gameObject.SetActive(true);
				RsSingleton<RsAssetManager>.Instance.LoadQuestEventBannerImageMatAsync(
					string.Format("{0:D3}", item.eventId), (mat) =>
					{
						bannerTex.material = mat;
					});
				UIButtonTween buttonTween = bannerTex.GetComponent<UIButtonTween>();
				buttonTween.CallbackOnClick.Add(new EventDelegate(this, "OnClick_BannerButton", new object[] { item.redirectId, item.webViewPath }));
				break;
			}
		}
		LogHelper.Log(">@>@>@>@> total : " + m_bannerList.Count);
	}

	private void cbErrorForAPI(APIError error)
	{
		// Any banner API error fails the screen's initialization.
		InitFailed();
	}

	// ここからナビトーク
	// ナビゲートシーンの会話開始
	void OnClick_Talk()
	{
		// The START talk begins only after StartTalk's move tween and wait have finished.
		RsUtil.StartCoroutineSafe(this, StartTalk(() =>
		{
			StartTalkInitEnd("START");
		}));
	}

	// 会話開始
	IEnumerator StartTalk(System.Action Callback = null)
	{
		// Blocks footer taps for the whole talk; EndTalk releases the guard.
		UIFaceFooter.Instance.SetGuardCollider(true);
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		// Closes any running talk before the window moves.
		RsSingleton<TalkManager>.Instance.CloseTalk(false, false);

		if (TalkHideObj != null)
		{
			TweenAlpha.Begin(TalkHideObj, 0.2f, 0);
		}

		// 会話の位置を右に移動する
		iTween.MoveTo(TalkStartObj,
			iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj,
			iTween.Hash("x", talkScale, "y", talkScale, "z", talkScale, "islocal", true, "time", talkMoveTime, "easetype",
				iTween.EaseType.spring));

		// Waits for the tween time plus 0.1 s, so with the default 0.3 the callback runs 0.4 s
		// after the move starts.
		yield return new WaitForSeconds(talkMoveTime + 0.1f);

		if (Callback != null)
		{
			Callback();
		}
		yield break;
	}

	// 会話開始初期処理
	void StartTalkInitEnd(string TalkKey)
	{
		// Registers the talk sheet, the navigator character and the skip button before StartTalk;
		// the talk's end callback restores the window through EndTalk.
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform,"evt_talk_alloymine_fukidashi");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "LAPIS");
		RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);

		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (int obj) =>
		{
			//会話終了時に会話ウィンドウを戻す。
			EndTalk();
		}, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
	}


	//トークが終了した時に会話ウインドウを元に戻す。
	void EndTalk()
	{
		if (TalkHideObj != null)
		{
			TweenAlpha.Begin(TalkHideObj, 0.2f, 1);
		}

		// 会話の位置を元に戻す
		float posX = 0f;
		// Uses the same duration and easing as StartTalk, so the window returns at the same speed
		// it left.
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", posX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.spring));

		UIFaceFooter.Instance.SetGuardCollider(false);
	}

	#region　トーク用

	/// <summary>
	/// Skipped when the screen was returned to with back. Otherwise it plays one of four idle talks
	/// in a slim window, hiding TalkButton until the talk's end callback shows it again.
	/// </summary>
	void InitTalk()
	{
		//バックから戻ってきた場合は処理を行わない
		if (isBacked) { 
			LogHelper.Log("========isBacked:");
			return;
		}

		//0 から 3 の整数を抽選する。0 ~ 3　まで含める。
		int talkIndex = UnityEngine.Random.Range(0, 4);//待機トークの１つをランダムで決定する

		// talkIndex 2 gives the key INIT_3.
		string initTalkKey = "INIT_" + (talkIndex + 1);

		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false, false);


		RsSingleton<TalkManager>.Instance.SetEventData(gameObject.transform, "evt_talk_alloymine_fukidashi");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "LAPIS");
		RsSingleton<TalkManager>.Instance.SetTalkEndErase(true);
		RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

		TalkButton.SetActive(false); //トークボタン

		RsSingleton<TalkManager>.Instance.StartTalk(initTalkKey, (int obj) =>
		{
			TalkButton.SetActive(true); //トークボタン
		}, TalkCommand.POSITION.SMITH, TalkManager.REMAIN_TYPE.NO_COLLIDER_EX, false, true, 0f, false);

		//会話中は名前変更とクリア時のトークを押せなくする
		RsSingleton<TalkManager>.Instance.DisableAllColisiton();
	}

	#endregion
}
