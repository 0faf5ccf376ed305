/*
 * Builds and runs the top screen of an event with three modes: a normal floor climb, a bonus "sub
 * space" with point-threshold rewards, and an extra stage. Loading happens in stages. OnAwake
 * starts a first API batch, and Init waits for it, loads talk data, then sends a larger batch that
 * also fetches any missing server constants. If the sub space is open, Init sends a close request
 * that turns local temporary points into rewards, and it waits for that before SettingGameObject
 * fills the labels, textures and mode toggles from the refreshed master data. OnShown then decides
 * between the normal flow, a first-visit help page and the event-ended view. Most click handlers
 * open dialogs, web pages, movies or the navigator talk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using Deserializer = MiniJSON;

public class UIScreenErrandRodoriTop : UIScreen
{
	private const int QUEST_NORMAL = 0;

	private const int QUEST_SUBSPACE = 1;

	private const int QUEST_EXTRA = 2;

	private const int QUEST_END = 3;

	[SerializeField]
	private UICompositeToggle toggleShowNextRewards;

	[SerializeField]
	private UILabel Label_AllPt;

	[SerializeField]
	private UILabel Label_NextPt;

	[SerializeField]
	private UITexture Texture_NextItem;

	[SerializeField]
	private UILabel NextItemNameLabel;

	[SerializeField]
	private UILabel Label_NowFloor;

	[SerializeField]
	private GameObject Object_NowFloor;

	[SerializeField]
	private GameObject Object_NowDoor;

	[SerializeField]
	private GameObject Object_Animation_Normal;

	[SerializeField]
	private GameObject Object_Animation_SubSpace;

	[SerializeField]
	private GameObject Object_Animation_Extra;

	[SerializeField]
	private UICompositeToggle Toggle_MainBg;

	[SerializeField]
	private UICompositeToggle Toggle_MainBtn;

	[SerializeField]
	private UICompositeToggle Toggle_Day;

	[SerializeField]
	private UIPartsOpenDay OpenDay_Span;

	[SerializeField]
	private UIPartsOpenDay OpenDay_CountDown;

	[SerializeField]
	private UIPartsCountDownTimer CountDownTimer;

	[SerializeField]
	private UICompositeToggle Toggle_Time_End;

	[SerializeField]
	private UIDragDrawer DragDrawer;

	[SerializeField]
	private UICompositeToggle Toggle_DragDrawer;

	[SerializeField]
	private GameObject Object_NowFloorStuation;

	[SerializeField]
	private GameObject Object_ExtraFloorStuation;

	[SerializeField]
	private UILabel Label_ExtraFloorNum;

	[SerializeField]
	private UILabel Label_OpenDay;

	[SerializeField]
	private UILabel Label_LastTime;

	[SerializeField]
	private UIPartsStatusRank Status_Rank;

	[SerializeField]
	private GameObject Object_ButtonEffect_SubSpace;

	[SerializeField]
	private GameObject Object_ButtonEffect_Extra;

	[SerializeField]
	private GameObject Object_Kakutoku30;

	[SerializeField]
	private UITexture Texture_Reward30;

	[SerializeField] private GameObject Object_KakutokuLeft;
	[SerializeField] private UITexture Texture_RewardLeft;
	[SerializeField] private GameObject Object_KakutokuRight;
	[SerializeField] private UITexture Texture_RewardRight;

	[SerializeField]
	private UITexture Texture_RaidBanner;

	[SerializeField]
	private UITexture Texture_RaidRewardBanner;

	[SerializeField]
	private UIPanel Panel_Footer;

	[SerializeField]
	private GameObject Object_MovieED;

	[SerializeField]
	private UITable Table_ButtonTable;

	[SerializeField]
	private bool debug_SubSpace;

	[SerializeField]
	private bool debug_Extra;

	[SerializeField]
	private UILabel totalOpenedSubSpaceLabel;

	[SerializeField]
	private UICompositeToggle toggleExtraOpenEventInfo;

	[SerializeField]
	private UICompositeToggle alloyMineIcon;

	[SerializeField]
	private UICompositeToggle dimansionGateIcon;

	[SerializeField]
	private UILabel rewardCondition_AllClear;

	[SerializeField]
	private UILabel rewardCondition_PointLeft;

	[SerializeField]
	private UILabel rewardCondition_PointRight;

	[SerializeField] private UILabel questMaxFloarCountLabel;
	[SerializeField] private GameObject nextRewardObject;
	[SerializeField] private GameObject eventRewardObject;
	[SerializeField] private GameObject buttonActiveEffect;

	[SerializeField] private GameObject GuildMemberProgressObject;

	/// <summary>
	/// World, area and quest data for the player's current position, plus its floor number. The
	/// success callback of Init's second request fills them from APISupport.CurrentQuest, and
	/// IsExtra and the floor label read them afterwards.
	/// </summary>
	private uWorldListData currentWorldData;

	private uAreaListData currentAreaData;

	private uQuestListData currentQuestData;

	private int currentFloor;

	private bool isApiWait;

	/// <summary>
	/// True once the current time is past the execution end. SetTimeDatas, or the countdown
	/// callback OnFinishEventExec, sets it, and it switches OnShown and OnClick_EventQuest to the
	/// event-ended behaviour.
	/// </summary>
	private bool eventExecEnd;

	/// <summary>
	/// Set false at the start of Init's screen setup and true at the end of OnShown.
	/// </summary>
	private bool isInitEnd;

	/// <summary>
	/// Set by SetTimeDatas when the help web page should open automatically on this visit. OnShown
	/// reads it, and co_WaitUIAnimation clears it after showing the page.
	/// </summary>
	private bool isDispWebview;

	/// <summary>
	/// Movie ids for the opening and ending buttons. Init takes them from the local movie entry of
	/// the tapped banner, or uses fixed fallbacks when no entry matches.
	/// </summary>
	private int opMovieId;

	private int edMovieId;

	// 初期化用
	private bool m_isInitApi = false;
	/// <summary>
	/// Set by the error callback of any of the three API batches (OnAwake, Init, sub space close).
	/// Init checks it after each wait and calls InitFailed.
	/// </summary>
	private bool m_isApiError = false;

	/// <summary>
	/// Init's second wait loop ends when this is set: at once when no sub space is open, or after
	/// the close request in co_CloseSubSpaceQuest succeeds.
	/// </summary>
	private bool isSubSpaceClose;

	private bool isEndMovie;

	/// <summary>
	/// Starts the first API batch as early as possible so the response can arrive while the screen
	/// is still loading. Both callbacks set m_isInitApi, so Init's wait loop ends on success and on
	/// failure alike, and m_isApiError tells the two apart.
	/// </summary>
	protected override void OnAwake()
	{
		base.OnAwake();

		m_isInitApi = false;
		m_isApiError = false;

		System.Collections.Generic.List<APIRequestBase> request = new System.Collections.Generic.List<APIRequestBase>();
		request.Add(new APIRequestErrandRodoriQuest());
		request.Add(new APIRequestErrandRodoriQuestMovieList());

		// 必要なAPIを読んでおく
		APIAgent.Instance.Access<uErrandRodoriQuest>(request,
			(uErrandRodoriQuest x) =>
			{
				m_isInitApi = true;
				m_isApiError = false;
			}, (APIError e) => 
			{
				m_isInitApi = true;
				m_isApiError = true;
			});
	}

	// 初期化処理 APIのレスポンスの時間があって画面遷移してしまうので先にAPIで初期化
	protected override IEnumerator Init()
	{
		// Awakeで先にAPIが開始している
		while (!m_isInitApi)
		{
			// Polls once per frame until OnAwake's batch has answered. No timeout is applied here.
			yield return null;
		}

		if (m_isApiError == true)
		{
			InitFailed();
			yield break;
		}

		// If no banner was recorded for this event, the most recently tapped banner is used
		// instead. The banner is needed for the movie lookup and the web view flag below.
		if (masterDataManager.eventWork.BannerData_ErrandRodori == null)
		{
			masterDataManager.eventWork.BannerData_ErrandRodori = masterDataManager.eventWork.TapBannerData;
		}

		// When an event movie has to play first, the screen aborts its own setup and fades to
		// black instead of building the view.
		if (RsSingleton<UISupporter>.Instance.CheckPlayEventMovie() == true)
		{
			InitFailed();
			RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL);
			yield break;
		}

		// Finds the local movie entry whose id equals the banner's displayData1. With no banner
		// the lookup is skipped and the result stays null, so the fallback ids are used.
		EventLocalMovieData localmovie = masterDataManager.eventWork.BannerData_ErrandRodori == null ? null : masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.EventLocalMovieId == masterDataManager.eventWork.BannerData_ErrandRodori.displayData1);
		if (localmovie != null)
		{
			this.opMovieId = localmovie.OpId1st;
			this.edMovieId = localmovie.EdId;
		}
		else
		{
			this.opMovieId = 60001;
			this.edMovieId = 60002;
		}

		// Blocks input from here on. OnShown hides the barrier again at the end of the load.
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		isInitEnd = false;
		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM050);
		UIPartsCommonBack common = UIPartsCommonBack.Create(Panel_Footer, false);
		common.ForceSetButton("UIScreenLoginBonus", 1);
		UIPartsPocoSystem.Create(Panel_Footer, false);

		Status_Rank.UpdateStatusRank();
		UISupporter.EventEndTimeOutCallback = null;
		eventExecEnd = false;
		Toggle_Time_End.booleanValue = false;
		isDispWebview = false;

		// The navigator talk master must be loaded before StartTalkInitEnd can use the same key.
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_errandrodori_fukidashi"));

		// A single batch refreshes the sub space quest, its rewards, the event quest, raid bosses,
		// movies and team info. The success callback of Access receives the first response type,
		// but it reads all results from masterDataManager.
		List<APIRequestBase> requestObjs = new List<APIRequestBase>();
		requestObjs.Add(new APIRequestDoorQuest());
		requestObjs.Add(new APIRequestDoorQuestReward());
        requestObjs.Add(new APIRequestErrandRodoriQuest());
        requestObjs.Add(new APIRequestRaidbossList());
		requestObjs.Add(new APIRequestErrandRodoriQuestMovieList());
        requestObjs.Add(new APIRequestTeamInfo());

        //UnityConst
        APIRequestDatabaseUnityConstList apiUC = new APIRequestDatabaseUnityConstList();
        // A server constant is requested only when the cached object for it is still null. If none
        // is missing, the constant request is left out of the batch.
        apiUC.unityKeyList = new List<string>();
        bool isAddUnityConst = false;
        if (masterDataManager.Instance.ErrandRodoriLoopQuestId == null)
        {
            apiUC.unityKeyList.Add("rodoriLoopQuestId");
            isAddUnityConst = true;
        }
        if (masterDataManager.Instance.ErrandRodoriDisplayExtendReward == null)
        {
            apiUC.unityKeyList.Add("rodoriDisplayExtendReward");
            isAddUnityConst = true;
        }
        if (masterDataManager.Instance.DoorQuestLoopQuestId == null)
        {
            apiUC.unityKeyList.Add("doorLoopQuestId");
            isAddUnityConst = true;
        }
        if (masterDataManager.Instance.ErrandRodoriLoopFirstQuestId == null)
        {
            apiUC.unityKeyList.Add("rodoriLoopFirstQuestId");
            isAddUnityConst = true;
        }
        if (masterDataManager.Instance.ErrandRodoriLastQuestId == null)
        {
            apiUC.unityKeyList.Add("rodoriLastQuestId");
            isAddUnityConst = true;
        }
        if (isAddUnityConst == true)
        {
            requestObjs.Add(apiUC);
        }

        // Yielding on Access waits for the whole batch. Either the success delegate or the error
        // delegate runs before the wait loop below starts.
        yield return APIAgent.Instance.Access<uDoorQuest>(requestObjs, delegate (uDoorQuest x)
		{
			masterDataManager.Instance.DoorQuest.DumpLog();
			masterDataManager.Instance.DoorQuestReward.DumpLog();
            masterDataManager.Instance.ErrandRodoriQuest.DumpLog();
            masterDataManager.Instance.UserRaidbossList.DumpLog();
            masterDataManager.Instance.UserWorldQuestMovieList.DumpLog();

            //UnityConst
            if (masterDataManager.Instance.ErrandRodoriLoopFirstQuestId == null)
            {
                // Each missing constant arrives as a raw JSON string. It is parsed into a
                // dictionary and then turned into a typed object, which is cached so later visits
                // skip the request.
                var dicLaunchErrandRodoriLoopFirstQuestId = UnityCOnstJsonToDictionary(masterDataManager.Instance.DataBaseUnityConst.rodoriLoopFirstQuestId.unityValue);
                var instance = uErrandRodoriLoopFirstQuestId.CreateInstanceMethod<uErrandRodoriLoopFirstQuestId>(dicLaunchErrandRodoriLoopFirstQuestId);
                masterDataManager.Instance.ErrandRodoriLoopFirstQuestId = instance;
                masterDataManager.Instance.ErrandRodoriLoopFirstQuestId.DumpLog();
            }
            if (masterDataManager.Instance.ErrandRodoriDisplayExtendReward == null)
            {
                var dicLaunchErrandRodoriDisplayExtendReward = UnityCOnstJsonToDictionary(masterDataManager.Instance.DataBaseUnityConst.rodoriDisplayExtendReward.unityValue);
                var instance = uErrandRodoriDisplayExtendReward.CreateInstanceMethod<uErrandRodoriDisplayExtendReward>(dicLaunchErrandRodoriDisplayExtendReward);
                masterDataManager.Instance.ErrandRodoriDisplayExtendReward = instance;
                masterDataManager.Instance.ErrandRodoriDisplayExtendReward.DumpLog();
            }
            if (masterDataManager.Instance.DoorQuestLoopQuestId == null)
            {
                var dicLaunchDoorQuestLoopQuestId = UnityCOnstJsonToDictionary(masterDataManager.Instance.DataBaseUnityConst.doorLoopQuestId.unityValue);
                var instance = uDoorQuestLoopQuestId.CreateInstanceMethod<uDoorQuestLoopQuestId>(dicLaunchDoorQuestLoopQuestId);
                masterDataManager.Instance.DoorQuestLoopQuestId = instance;
                masterDataManager.Instance.DoorQuestLoopQuestId.DumpLog();
            }
            if (masterDataManager.Instance.ErrandRodoriLastQuestId == null)
            {
                var dicLaunchErrandRodoriLastQuestId = UnityCOnstJsonToDictionary(masterDataManager.Instance.DataBaseUnityConst.rodoriLastQuestId.unityValue);
                var instance = uErrandRodoriLastQuestId.CreateInstanceMethod<uErrandRodoriLastQuestId>(dicLaunchErrandRodoriLastQuestId);
                masterDataManager.Instance.ErrandRodoriLastQuestId = instance;
                masterDataManager.Instance.ErrandRodoriLastQuestId.DumpLog();
            }

            if (!string.IsNullOrEmpty(masterDataManager.Instance.ErrandRodoriQuest.worldStatus.stepJson))
            {
                // The step JSON is wrapped in an object under "jsonDataList" so that
                // Json.Deserialize yields a dictionary, which is the input CreateInstanceMethod
                // takes. With no step JSON the cached value is reset to null so stale steps from
                // an earlier load are not reused.
                string jsonStep_modified = "{\"jsonDataList\":" + masterDataManager.Instance.ErrandRodoriQuest.worldStatus.stepJson + "}";
                Dictionary<string, object> dicRegisterStepEventJson =  Deserializer.Json.Deserialize(jsonStep_modified) as Dictionary<string, object>;
                uErrandRodoriQuestDataStepJson instanceLaunchErrandRodoriQuestDataStepJson = uErrandRodoriQuestDataStepJson.CreateInstanceMethod<uErrandRodoriQuestDataStepJson>(dicRegisterStepEventJson);
                masterDataManager.Instance.ErrandRodoriQuestDataStepJson = instanceLaunchErrandRodoriQuestDataStepJson;
                masterDataManager.Instance.ErrandRodoriQuestDataStepJson.DumpLog();
            }
            else
            {
                masterDataManager.Instance.ErrandRodoriQuestDataStepJson = null;
            }

            StartCoroutine(RsSingleton<BattleManager>.Instance.SetDoorLastreward());

			// Finds the current quest in the event world list. The area and floor outputs are
			// kept, and the two int outputs in between are discarded.
			currentQuestData = APISupport.CurrentQuest(masterDataManager.Instance.ErrandRodoriQuest.worldList, out currentWorldData, out currentAreaData, out int _, out int _, out currentFloor);
			// This shares the extra stage state with BattleManager. It needs currentQuestData from
			// the line above, because IsExtra compares against it.
			RsSingleton<BattleManager>.Instance.errand_AtExtraStage = IsExtra();
			SetTimeDatas();
			// An open sub space is closed before the screen is built. isSubSpaceClose is then set
			// by the close coroutine and not here.
			if (IsSubSpace())
			{
				CloseSubSpaseQuest();
			}
			else
			{
				isSubSpaceClose = true;
			}
		}, delegate
		{
			m_isApiError = true;
		});
		// Init does not finish until the bonus space has been closed, or was never open, or a
		// request has failed. The screen is only built after the refreshed point and reward data
		// have arrived.
		while (!isSubSpaceClose && !m_isApiError)
		{
			yield return null;
		}
		// An error in any earlier batch, including the close request, ends Init here before any UI
		// is filled.
		if (m_isApiError)
		{
			InitFailed();
			yield break;
		}
		SettingGameObject();
	}

	/// <summary>
	/// Works out the time-dependent state from the server-synced clock. It chooses whether the help
	/// page opens automatically, whether the event has ended, and whether the period or a countdown
	/// is shown.
	/// </summary>
	private void SetTimeDatas()
	{
		DateTime now = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
		// The help page opens automatically only during the period from display start to execution
		// end, only when a banner is known, and only when the saved flag for that banner id is not
		// yet set. co_WaitUIAnimation sets that flag, so the page opens once per banner.
		if (UISupporter.IsIncludeBetweenStartEndTime(now, RsSingleton<BattleManager>.Instance.GetErrandDisplayStartDateStr(), RsSingleton<BattleManager>.Instance.GetErrandExecEndDateStr()) && masterDataManager.eventWork.BannerData_ErrandRodori != null && !RsSingleton<SaveDataManager>.Instance.GetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_ErrandRodori.bannerId))
		{
			isDispWebview = true;
		}
		// The window from execution end to display end is the after-event period, when the screen
		// stays visible but play is closed.
		if (UISupporter.IsIncludeBetweenStartEndTime(now, RsSingleton<BattleManager>.Instance.GetErrandExecEndDateStr(), RsSingleton<BattleManager>.Instance.GetErrandDisplayEndDateStr()))
		{
			eventExecEnd = true;
			Toggle_Time_End.booleanValue = true;
		}
		DateTime execStart = RsSingleton<BattleManager>.Instance.GetErrandExecStartDate();
		DateTime execEnd = RsSingleton<BattleManager>.Instance.GetErrandExecEndDate();
		DateTime dateTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
		LogHelper.LogWarning("now = " + dateTime);
		TimeSpan ts = execEnd - dateTime;
		LogHelper.LogWarning("span = " + ts);
		// The assignment sets Toggle_Day and then tests it. TimeSpan.Days truncates, so 23 hours
		// left gives 0 and selects the countdown, 1 day 2 hours gives 1 and shows the date span,
		// and a past end time gives a negative value and also selects the countdown.
		if ((Toggle_Day.booleanValue = (ts.Days <= 0)))
		{
			OpenDay_CountDown.SetData(execStart, execEnd);
			if ((bool)CountDownTimer)
			{
				CountDownTimer.SetEndTime(execEnd);
			}
			// When the timer reaches zero while the screen is open, OnFinishEventExec switches the
			// screen to the ended state.
			CountDownTimer.CountdownFinishCallback = OnFinishEventExec;
		}
		else
		{
			OpenDay_Span.SetData(execStart, execEnd);
		}
	}

	private void CloseSubSpaseQuest()
	{
		StartCoroutine(co_CloseSubSpaceQuest());
	}

	/// <summary>
	/// Sends the request that closes the open sub space. It includes the points earned locally that
	/// the server has not yet counted, and the threshold rewards those points reach. It then
	/// refreshes user, item and card data in the same hidden batch.
	/// </summary>
	private IEnumerator co_CloseSubSpaceQuest()
	{
		// Used only for reward selection: the server point plus the local temporary point. For
		// example, 1,200 on the server and 300 local give 1,500.
		int point = masterDataManager.Instance.DoorQuest.worldStatus.point + RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint;
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		APIRequestDoorQuestPt request = new APIRequestDoorQuestPt();
		int tmpPoint = RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint;
		// When the server already holds part of the temporary points, only the rest is sent. For
		// example, 300 local minus 100 already on the server sends 200.
		if (masterDataManager.Instance.DoorQuest.worldStatus.pointTmp > 0)
		{
			tmpPoint = RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint - masterDataManager.Instance.DoorQuest.worldStatus.pointTmp;
		}
		request.actionData1 = tmpPoint;
		request.actionData2 = 1;
		request.stepList = null;
		request.questId = RsSingleton<SaveDataManager>.Instance.localSaveData.DoorQuestID;
		request.actionType = 62;
		request.stepCount = 0;
		List<uDoorQuestRewardList> rewards = new List<uDoorQuestRewardList>();
		// Walks the reward tiers in list order. Tiers at or above 10,000 are skipped. A tier at or
		// below the point total adds its first reward if it was not received yet. The first tier
		// above the total ends the walk. With 1,500 points and tiers 500 (received), 1,000 (not
		// received) and 2,000, only the reward of the 1,000 tier is sent.
		if (masterDataManager.Instance.DoorQuestReward.rewardStatus != null && masterDataManager.Instance.DoorQuestReward.rewardStatus.Count > 0)
		{
			foreach (uDoorQuestRewardStatus data in masterDataManager.Instance.DoorQuestReward.rewardStatus)
			{
				if (data.borderPoint >= 10000)
				{
					continue;
				}
				if (data.borderPoint <= point)
				{
					if (data.receiveFlg == 0)
					{
						rewards.Add(data.rewardList[0]);
					}
					continue;
				}
				break;
			}
		}
		request.rewardList = rewards;
		requestList.Add(request);
		requestList.Add(new APIRequestUserStatus());
		requestList.Add(new APIRequestDoorQuest());
		requestList.Add(new APIRequestDoorQuestReward());
		requestList.Add(new APIRequestCardList());
		requestList.Add(new APIRequestItemList());
		requestList.Add(new APIRequestCardGetNum());
		requestList.Add(new APIRequestSystemGetTime());
		yield return APIAgent.Instance.AccessHidden<APIResponseBase>(requestList, delegate
		{
			// The local temporary point is cleared only after the close request succeeds. On
			// failure the error callback flags an API error, and Init stops waiting and reports
			// failure.
			RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint = 0;
			RsSingleton<SaveDataManager>.Instance.Save();
			masterDataManager.Instance.DoorQuest.DumpLog();
			masterDataManager.Instance.DoorQuestReward.DumpLog();
			StartCoroutine(RsSingleton<BattleManager>.Instance.SetDoorLastreward());
			isSubSpaceClose = true;
		}, delegate
		{
			m_isApiError = true;
		});
		yield break;
	}

	/// <summary>
	/// Fills the screen from the refreshed master data and chooses the mode layout. It also clears
	/// the locally saved sub space point and quest id, which the close request has already handed
	/// to the server.
	/// </summary>
	private void SettingGameObject()
	{
		RsSingleton<SaveDataManager>.Instance.localSaveData.DoorTmpPoint = 0;
		RsSingleton<SaveDataManager>.Instance.localSaveData.DoorQuestID = 0;
		RsSingleton<SaveDataManager>.Instance.Save();
		int point = masterDataManager.Instance.DoorQuest.worldStatus.point;
		// The displayed total is capped at 10,000. The "#,0" format adds group separators, so
		// 12,345 shows as "10,000" and 2,500 shows as "2,500".
		if (point >= 10000)
		{
			point = 10000;
		}
		Label_AllPt.text = string.Format("{0:#,0}", point);
        // The next reward panel is replaced by the toggle's other state once the uncapped point
        // reaches 10,000. Otherwise the panel shows the next unreceived tier and the points still
        // missing, for example a 3,000 tier at 2,500 points shows "500".
        toggleShowNextRewards.SetBooleanValue(masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000);
        if (!toggleShowNextRewards.booleanValue)
        {
            uDoorQuestRewardStatus next = this.NextReward();
            if (next != null)
            {
                uDoorQuestRewardList rewardList = next.rewardList[0];
                if (rewardList != null)
                {
                    ShowReward(next, Texture_NextItem, null);
                    NextItemNameLabel.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)rewardList.assetCategoryId, rewardList.assetValue, rewardList.assetNum);
                    Label_NextPt.text = string.Format("{0:#,0}", next.borderPoint - masterDataManager.Instance.DoorQuest.worldStatus.point);
                }
            }
        }
		int loopNum = masterDataManager.Instance.DoorQuest.worldStatus.loopNum;
		// While a sub space is open, the shown count includes the current one, so 4 completed
		// loops display as 5.
		if (IsSubSpace())
		{
			loopNum++;
		}
		if ((totalOpenedSubSpaceLabel != null))
		{
			totalOpenedSubSpaceLabel.text = loopNum.ToString();
		}
		toggleExtraOpenEventInfo.SetBooleanValue(IsExtra());
		// Layout index 1 selects the sub space style, 2 the extra stage and 0 the normal floor
		// view. Each branch turns on exactly one of the three animation objects, and those objects
		// are optional.
		if (IsSubSpace())
		{
			Object_NowFloor.SetActive(false);
			Object_NowDoor.SetActive(true);
			
            Object_NowFloorStuation.SetActive(true);
            Object_ExtraFloorStuation.SetActive(false);

            Toggle_MainBg.indexValue = 1;
			Toggle_MainBtn.indexValue = 1;
            if (Object_Animation_Normal != null) { Object_Animation_Normal.SetActive(false); }
            if (Object_Animation_Extra != null) { Object_Animation_Extra.SetActive(false); }
            if (Object_Animation_SubSpace != null) { Object_Animation_SubSpace.SetActive(true); }
        }
        else
		{
			Object_NowFloor.SetActive(true);
			Object_NowDoor.SetActive(false);
			Label_NowFloor.text = currentFloor.ToString();
			// The maximum floor is the quest count of the first area in the first world, shown
			// after a slash next to the current floor.
			questMaxFloarCountLabel.text = "/" + masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList.Count;
			if (IsExtra())
			{
				Toggle_MainBg.indexValue = 2;
				Toggle_MainBtn.indexValue = 2;
                if (Object_Animation_Normal != null) { Object_Animation_Normal.SetActive(false); }
                if (Object_Animation_SubSpace != null) { Object_Animation_SubSpace.SetActive(false); }
                if (Object_Animation_Extra != null) { Object_Animation_Extra.SetActive(true); }
                Label_ExtraFloorNum.text = masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum.ToString();
                Object_NowFloor.SetActive(false);
                Object_ExtraFloorStuation.SetActive(true);
            }
            else
			{
				Toggle_MainBg.indexValue = 0;
				Toggle_MainBtn.indexValue = 0;
                if (Object_Animation_SubSpace != null) { Object_Animation_SubSpace.SetActive(false); }
                if (Object_Animation_Extra != null) { Object_Animation_Extra.SetActive(false); }
                if (Object_Animation_Normal != null) { Object_Animation_Normal.SetActive(true); }
                Object_NowFloor.SetActive(true);
                Object_ExtraFloorStuation.SetActive(false);
            }
		}
		// Both raid banners load asynchronously and receive their material in the callback.
		// Without rare raid progress, both banner objects are hidden.
		if (masterDataManager.Instance.UserRaidbossList != null && masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData != null)
		{
			RsSingleton<RsAssetManager>.Instance.LoadEventRaidBannerAsync(masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId, delegate (Material x)
			{
				Texture_RaidBanner.material = x;
			});
			RsSingleton<RsAssetManager>.Instance.LoadErrandRodoriRaidRewardBannerAsync(masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId, delegate (Material x)
			{
				Texture_RaidRewardBanner.material = x;
			});
		}
		else
		{
			Texture_RaidBanner.gameObject.SetActive(false);
			Texture_RaidRewardBanner.gameObject.SetActive(false);
		}

		// Without a guild, the guild progress button is greyed out and its tween is disabled. This
		// check uses the team info from Init's batch.
		if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
			if (GuildMemberProgressObject != null)
			{
				UITexture texture = GuildMemberProgressObject.GetComponent<UITexture>();
				UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
				if (texture != null)
				{
					texture.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				}
				if (btnTween != null)
				{
					UISupporter.SetEnableButtonTween(btnTween, false);
				}
			}
		}
		// Runs last, so the button table is laid out again after the objects above have been shown
		// or hidden.
		Table_ButtonTable.Reposition();
	}

	/// <summary>
	/// Loads the icon of the tier's first reward into the texture. When a marker object is passed,
	/// the marker is shown only if the tier's receiveFlg is 1. A null or empty tier leaves the
	/// texture and marker untouched.
	/// </summary>
	private void ShowReward(uDoorQuestRewardStatus reward, UITexture tex2D, GameObject kakutoku)
	{
		if (reward != null && reward.rewardList != null && reward.rewardList.Count > 0)
		{
			AssetSupport.LoadIconAsync(tex2D, (masterDataManager.eAssetCategory)reward.rewardList[0].assetCategoryId, reward.rewardList[0].assetValue, reward.rewardList[0].assetNum, true);
			if (kakutoku != null)
			{
				kakutoku.SetActive(reward.receiveFlg == 1);
			}
		}
	}

	/// <summary>
	/// Returns the first tier in BattleManager's reward buffer whose receiveFlg is 0, or null once
	/// every tier has been received.
	/// </summary>
	private uDoorQuestRewardStatus NextReward()
	{
		uDoorQuestReward doorQuestReward = RsSingleton<BattleManager>.Instance.doorQuestRewardBuffer;
		uDoorQuestRewardStatus result = null;
		foreach (uDoorQuestRewardStatus rewardStatus in doorQuestReward.rewardStatus)
		{
			if (rewardStatus.receiveFlg == 0)
			{
				result = rewardStatus;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Shows the reward for clearing the last quest of the first area. It loads its icon, writes
	/// the condition label from the quest count, and shows the marker according to that quest's
	/// achievementFlg.
	/// </summary>
	private void ShowLastReward(UITexture tex2D, GameObject kakutoku)
	{
		uQuestListData questListData = masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList[masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList.Count - 1];

		ExtendRewardData reward = UISupporter.GetWorldQuestClearReward(questListData.worldQuestId);

		// 到達報酬
		rewardCondition_AllClear.text = masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList.Count + "階到達報酬";

		AssetSupport.LoadIconAsync(tex2D, reward.AssetCategoryId, reward.AssetValue, reward.AssetNum, true);
		if (kakutoku != null)
		{
			kakutoku.SetActive(questListData.achievementFlg);
		}
	}

	/// <summary>
	/// Finds the tier whose first reward matches the configured extend reward id for side 0 (left)
	/// or side 1 (right), and writes that tier's border point into the matching condition label. It
	/// returns null for any other side, when fewer ids are configured, or when no tier matches.
	/// </summary>
	private uDoorQuestRewardStatus PtReward(int side)
	{
		if (side > 1 || side < 0)
		{
			return null;
		}

		uDoorQuestRewardStatus ret = null;

		if (masterDataManager.Instance.ErrandRodoriDisplayExtendReward.extend_reward_id.Count > side)
		{
			uDoorQuestReward dqr = masterDataManager.Instance.DoorQuestReward;
			foreach (uDoorQuestRewardStatus _res in dqr.rewardStatus)
			{
				if (_res.rewardList.Count > 0 && _res.rewardList[0].extendRewardId == masterDataManager.Instance.ErrandRodoriDisplayExtendReward.extend_reward_id[side])
				{
					// 到達報酬
					string rewardStr = string.Format("{0:#,0}", _res.borderPoint);
					if (side == 0)
					{
						rewardCondition_PointLeft.text = rewardStr + "pt\n到達報酬";
					}
					else
					{
						rewardCondition_PointRight.text = rewardStr + "pt\n到達報酬";
					}

					ret = _res;
					break;
				}
			}
		}

		return ret;
	}

	/// <summary>
	/// Runs after Init, once the screen is visible. It starts the one-time help page or switches to
	/// the ended view, then marks the load as finished and removes the barrier raised in Init.
	/// </summary>
	protected override void OnShown()
	{
		base.OnShown();
		if (!eventExecEnd)
		{
			if (isDispWebview)
			{
				RsSingleton<UISupporter>.Instance.StartAutoPlay();
				// The coroutine is started by its method name, so renaming co_WaitUIAnimation
				// breaks this call without a compile error.
				RsUtil.StartCoroutineSafe(this, "co_WaitUIAnimation");
			}
			// Clears a saved end marker so that it holds only until this screen is shown again
			// while the event is running.
			if (RsSingleton<SaveDataManager>.Instance.localSaveData.isErrandRodoriEnd)
			{
				RsSingleton<SaveDataManager>.Instance.localSaveData.isErrandRodoriEnd = false;
				RsSingleton<SaveDataManager>.Instance.Save();
			}
		}
		else
		{
			ShowUIEventEnd();
		}
		isInitEnd = true;
		RsGUIManager.HideBarrier();
	}

	/// <summary>
	/// Waits 2 seconds so the opening animations can play, then opens the help page. It records the
	/// banner's flag so SetTimeDatas will not schedule the page again, and ends the auto-play
	/// started in OnShown.
	/// </summary>
	private IEnumerator co_WaitUIAnimation()
	{
		yield return new WaitForSeconds(2f);
		OnClick_HowToPlay_Normal();
		RsSingleton<SaveDataManager>.Instance.SetDispEventTopWebViewFlag(masterDataManager.eventWork.BannerData_ErrandRodori.bannerId, true);
		RsSingleton<SaveDataManager>.Instance.Save();
		isDispWebview = false;
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	/// <summary>
	/// Refreshes team info first. Both callbacks are empty because the result is read from
	/// masterDataManager afterwards. Without a guild, the button is disabled and a message is
	/// shown. Otherwise the progress list for the event world is requested, the dialog opens on
	/// success, and the button tween disabled by OnClick_GuildMemberProgress is turned back on.
	/// </summary>
	private IEnumerator co_GuildMemberProgress()
	{
		APIRequestTeamInfo _req = new APIRequestTeamInfo();
		yield return APIAgent.Instance.Access<uTeamInfo>(_req, delegate(uTeamInfo _res)
		{
		}, delegate
		{
		});

		if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
			if (GuildMemberProgressObject != null)
			{
				UITexture texture = GuildMemberProgressObject.GetComponent<UITexture>();
				UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
				if (texture != null)
				{
					texture.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				}
				if (btnTween != null)
				{
					UISupporter.SetEnableButtonTween(btnTween, false);
				}
			}
			UIDialogMsg.ShowDialog(string.Empty, "ギルドに所属していません", UIDialog.CommandType.OK, delegate (int x)
			{
			});
			yield break;
		}

		APIRequestTeamEventProgressList request = new APIRequestTeamEventProgressList();
		request.worldId = masterDataManager.Instance.ErrandRodoriQuest.worldList[0].worldId;

		yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, delegate (APIResponseBase res)
		{
			UIDialogEventGuildMemberStatus dialog = RsGUIManager.ReqDialog<UIDialogEventGuildMemberStatus>("UIDialogEventGuildMemberStatus");
			dialog.SetView(BattleManager.QUEST_TYPE.ERRAND);

			UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
			if (btnTween != null)
			{
				UISupporter.SetEnableButtonTween(btnTween, true);
			}
		}, delegate
		{
		});
	}

	/// <summary>
	/// The player is on the extra stage when the current quest is the configured first loop quest.
	/// This needs both the constant and currentQuestData from Init; the inspector flag forces true
	/// for testing.
	/// </summary>
	private bool IsExtra()
	{
		if (debug_Extra)
		{
			return true;
		}
		return masterDataManager.Instance.ErrandRodoriLoopFirstQuestId.firstQuestId == currentQuestData.worldQuestId;
	}

	/// <summary>
	/// The sub space is open when the server's openFlg is 1; the inspector flag forces true for
	/// testing.
	/// </summary>
	private bool IsSubSpace()
	{
		if (debug_SubSpace)
		{
			return true;
		}
		return masterDataManager.Instance.DoorQuest.worldStatus.openFlg == 1;
	}

	/// <summary>
	/// Switches to the after-event layout. It hides the talk, extra info, reward, raid and effect
	/// objects, uses main button layout 6 and shows the period as a date span.
	/// </summary>
	private void ShowUIEventEnd()
	{
		TalkButton.gameObject.SetActive(false);
		toggleExtraOpenEventInfo.gameObject.SetActive(false);
		nextRewardObject.SetActive(false);
		eventRewardObject.SetActive(false);
		Texture_RaidBanner.gameObject.SetActive(false);
		buttonActiveEffect.SetActive(false);
		Toggle_Day.SetBooleanValue(false);
		Toggle_MainBtn.SetIndexValue(6);

		DateTime execStart = RsSingleton<BattleManager>.Instance.GetErrandExecStartDate();
		DateTime execEnd = RsSingleton<BattleManager>.Instance.GetErrandExecEndDate();
		OpenDay_Span.SetData(execStart, execEnd);
	}

	/// <summary>
	/// While the event runs, this opens the quest screen marked as entered from the top. After the
	/// end it shows a notice and the ended layout instead.
	/// </summary>
	public void OnClick_EventQuest()
	{
		if (!eventExecEnd)
		{
			// The connecting indicator is shown before the screen request because the quest screen
			// loads asynchronously.
			APIAgent.Instance.ShowConnectingIndicator(0f);
			Object_ButtonEffect_SubSpace.SetActive(false);
			Object_ButtonEffect_Extra.SetActive(false);
			Action<UIScreenErrandRodoriQuest> callback = delegate (UIScreenErrandRodoriQuest screen)
			{
				screen.fromTop = true;
				screen.PlayCoinEffect(false);
			};
			RsGUIManager.ReqScreen<UIScreenErrandRodoriQuest>("ErrandRodori/UIScreenErrandRodoriQuest",true,false,false,callback);
		}
		else
		{
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, delegate (int x)
			{
				if (!isEndMovie)
				{
					isEndMovie = true;
				}
			});
			ShowUIEventEnd();
		}
	}

	/// <summary>
	/// Plays a notice movie and, when it ends, requests this top screen again.
	/// </summary>
	private void PlayOpEndCallback()
	{
		LogHelper.LogWarning("=============== PlayOpEndCallback");
		UIDialogNotice _dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
		_dialog.Boot(UIDialogNotice.TYPE.MOVIE, 60002, PlayOpEndCallbackNotice);
	}

	private void PlayOpEndCallbackNotice()
	{
		LogHelper.LogWarning("=============== RecScreen Rodori!!!!!!!!");
		RsGUIManager.ReqScreen("ErrandRodori/UIScreenErrandRodoriTop");
	}

	public void OnClick_EventMenu()
	{
		DragDrawer.Opened = true;
	}

	/// <summary>
	/// Flips the drawer toggle each time a drag completes, so the toggle follows the drawer's open
	/// and closed state.
	/// </summary>
	public void OnCompleteDrag()
	{
		Toggle_DragDrawer.booleanValue = !Toggle_DragDrawer.booleanValue;
	}

	public void OnClick_CloseEventMenu()
	{
		DragDrawer.Opened = false;
	}

	/// <summary>
	/// Returns early without event world data or without a guild. Otherwise it disables the button
	/// tween to block repeated taps while co_GuildMemberProgress runs.
	/// </summary>
	public void OnClick_GuildMemberProgress()
	{
		if (masterDataManager.Instance.ErrandRodoriQuest == null)
		{
			return;
		}
		if (masterDataManager.Instance.ErrandRodoriQuest.worldList == null || masterDataManager.Instance.ErrandRodoriQuest.worldList.Count <= 0)
		{
			return;
		}
		if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
			return;
		}

		UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
		if (btnTween != null)
		{
			UISupporter.SetEnableButtonTween(btnTween, false);
		}

		RsUtil.StartCoroutineSafe(this, co_GuildMemberProgress());
	}

	/// <summary>
	/// The barrier is raised before the world select dialog is requested. The take name is cleared
	/// only when the dialog was created.
	/// </summary>
	public void OnClick_QuestSelect()
	{
		RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
		if (RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect") != null)
		{
			RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
		}
	}

	public void OnClick_RaidBanner()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=RareRaidbossTop&isWebViewLaunch=1");
	}

	/// <summary>
	/// Each help handler opens a web view dialog with a title and a relative page path.
	/// co_WaitUIAnimation also calls this one for the automatic first visit.
	/// </summary>
	public void OnClick_HowToPlay_Normal()
	{
		UIDialogWebView.ShowDialog("遊び方", "simpleView/Index?page=RodriErrandInfo&worldCategory=rodori&isWebViewLaunch=1");
	}

	public void OnClick_HowToPlay_Extra()
	{
		UIDialogWebView.ShowDialog("エクストラステージとは", "simpleView/Index?page=RodriErrandExtra&worldCategory=rodori&isWebViewLaunch=1");
	}

	public void OnClick_HowToPlay_Door()
	{
		UIDialogWebView.ShowDialog("亜空間とは", "simpleView/Index?page=RodriErrandInfo&worldCategory=rodori&isWebViewLaunch=1&id=subspaceDetail");
	}

	public void OnClick_WhatsAlloyMine()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "simpleView/Index?page=RodriErrandExtra&worldCategory=rodori&isWebViewLaunch=1&id=alloyMineDetail");
	}

	public void OnClick_Rewards()
	{
		UIDialogWebView.ShowDialog("報酬", "simpleView/Index?page=RodriErrandReward&worldCategory=rodori&isWebViewLaunch=1");
	}

	public void OnClick_HowToPlay_Normal_Reward()
	{
		UIDialogWebView.ShowDialog("遊び方-報酬", "simpleView/Index?page=RodriErrandInfo&worldCategory=rodori&isWebViewLaunch=1&id=proceed3");
	}

	public void OnClick_SubSpaceHistry()
	{
		UIDialogErrandRodoriSubSpaceHistory _dialog = RsGUIManager.ReqDialog<UIDialogErrandRodoriSubSpaceHistory>("ErrandRodori/UIDialogErrandRodoriSubSpaceHistory");
		_dialog.Boot();
	}

	public void OnClick_RewardBanner()
	{
		RsGUIManager.ReqDialog("ErrandRodori/UIDialogErrandRodoriRewardList");
	}

	/// <summary>
	/// Sets the screen panel's alpha to 0 so it is hidden behind the movie, then plays the movie
	/// and names this screen as the one to return to.
	/// </summary>
	public void OnClick_OpMovie()
	{
		UIPanel panel = base.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0f;
		}
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { opMovieId }, "ErrandRodori/UIScreenErrandRodoriTop");
	}

	public void OnClick_EdMovie()
	{
		UIPanel panel = base.gameObject.GetComponent<UIPanel>();
		if (panel != null)
		{
			panel.alpha = 0f;
		}
		RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { edMovieId }, "ErrandRodori/UIScreenErrandRodoriTop");
	}

	/// <summary>
	/// The countdown callback can fire after SetTimeDatas has already ended the event, so the guard
	/// applies the ended state only once.
	/// </summary>
	private void OnFinishEventExec()
	{
		if (!eventExecEnd)
		{
			eventExecEnd = true;
			Toggle_Time_End.booleanValue = true;
		}
	}

	/// <summary>
	/// Parses a constant's JSON. The as-cast returns null when the top level is not a JSON object.
	/// </summary>
	private Dictionary<string, object> UnityCOnstJsonToDictionary(string jsonRaw)
    {
        Dictionary<string, object> dicLaunch = null;

        dicLaunch = Deserializer.Json.Deserialize(jsonRaw) as Dictionary<string, object>;

        return dicLaunch;
    }

    /// <summary>
    /// True only if the movie list holds the entry with that id and its watched flag is set. A
    /// missing entry counts as not watched.
    /// </summary>
    private bool IsWatchedFirstEd()
	{
		uWorldMovieListData uWorldMovieListData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == 10112);
		if (uWorldMovieListData != null && uWorldMovieListData.watchedFlg)
		{
			return true;
		}
		return false;
	}

	#region  Navigation

	/// <summary>
	/// Plays the move-in animation, then starts the talk sequence under the "START" key.
	/// </summary>
	private void OnClick_Talk()
	{
		RsUtil.StartCoroutineSafe(this, StartTalk(() =>
		{
			StartTalkInitEnd("START");
		}));
	}

	/// <summary>
	/// Hides the button effect for the current mode, blocks footer input and closes any open talk.
	/// It then moves and enlarges the talk object, waits the move time plus 0.1 seconds (0.4
	/// seconds with the default 0.3), and finally invokes the callback.
	/// </summary>
	private IEnumerator StartTalk(System.Action Callback)
	{
		if (IsSubSpace())
		{
			Object_ButtonEffect_SubSpace.SetActive(false);
		}
		else if (IsExtra())
		{
			Object_ButtonEffect_Extra.SetActive(false);
		}

		UIFaceFooter.Instance.SetGuardCollider(true);
		RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
		RsSingleton<TalkManager>.Instance.CloseTalk(false, false);

		if (TalkHideObj != null)
		{
			TweenAlpha.Begin(TalkHideObj, 0.2f, 0f);
		}
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", talkMoveX, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutSine));
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1.2f, "y", 1.2f, "z", 1.2f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutSine));

		// ちょっと待機
		yield return new WaitForSeconds(talkMoveTime + 0.1f);

		if (Callback != null)
		{
			Callback();
		}
	}

	/// <summary>
	/// Sets up TalkManager with this screen's transform, the talk master loaded in Init, the
	/// navigator character and the skip button, then starts the given key. EndTalk runs when the
	/// talk finishes.
	/// </summary>
	private void StartTalkInitEnd(string TalkKey)
	{
		RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
		RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_errandrodori_fukidashi");
		RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "RODRI");
		RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);

		// 親オブジェクトのポジションに合わせる
		var parentX = this.transform.localPosition.x;
		// The offset is the negated local x of this screen, so talk placed at lobby positions
		// lines up with the screen. A screen at x 640 gives an offset of -640.
		parentX *= -1;
		RsSingleton<TalkManager>.Instance.SetParentOffset(parentX, 0);
		RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (int x) =>
		{
			EndTalk();
		},
		TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET);
	}

	/// <summary>
	/// Undoes StartTalk: the hidden object fades back in, and the talk object moves back to local x
	/// 0 and scale 1. Footer input is unblocked and the mode's button effect is shown again.
	/// </summary>
	private void EndTalk()
	{
		if (TalkHideObj != null)
		{
			TweenAlpha.Begin(TalkHideObj, 0.2f, 1f);
		}

		float posx = 0;

		// 親オブジェクトから補正された位置に戻す
		iTween.MoveTo(TalkStartObj, iTween.Hash("x", posx, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutSine));

		// 拡大もどす
		iTween.ScaleTo(TalkStartObj, iTween.Hash("x", 1f, "y", 1f, "z", 1f, "islocal", true, "time", talkMoveTime, "easetype", iTween.EaseType.easeOutSine));

		UIFaceFooter.Instance.SetGuardCollider(false);

		if (IsSubSpace())
		{
			Object_ButtonEffect_SubSpace.SetActive(true);
		}
		else if (IsExtra())
		{
			Object_ButtonEffect_Extra.SetActive(true);
		}
	}

	[SerializeField]
	private GameObject TalkButton;
	[SerializeField]
	private GameObject TalkHideObj;
	[SerializeField]
	private GameObject SkipButton;
	[SerializeField]
	private UIPartsTalkCharaEx NaviChara;
	[SerializeField]
	private GameObject TalkStartObj;
	/// <summary>
	/// Local x that the talk object moves to while a talk is playing.
	/// </summary>
	[SerializeField]
	private float talkMoveX;
	/// <summary>
	/// Duration of the talk object's move and scale tweens. StartTalk waits this long plus 0.1
	/// seconds before the talk starts.
	/// </summary>
	[SerializeField]
	private float talkMoveTime = 0.3f;
	#endregion

}
