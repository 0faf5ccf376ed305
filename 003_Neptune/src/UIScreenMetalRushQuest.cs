/*
 * Drives the event quest screen. Init picks movie ids, fetches the quest list, marquee and, if not
 * cached, the watched-movie list, then resolves the current world, area and quest. If the current
 * area is extra and its entry movie is unwatched, it plays that movie and fails init. Otherwise it
 * builds the footer, arms a last-day countdown and sends a second batch of requests whose success
 * runs SettingGameObject to fill labels, toggles and effects. OnShown fades in and shows any area
 * reward stored by SetAreaReward. The quest button checks event end and AP before it hands the
 * selection to the battle manager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class UIScreenMetalRushQuest : UIScreen
{
	#region Serialize
	[SerializeField] protected UICompositeToggle toggleTitle;
	[SerializeField] protected UICompositeToggle toggleBG;
	[SerializeField] protected UICompositeToggle toggleHeaderBG;
	[SerializeField] protected UICompositeToggle toggleBottom;
	[SerializeField] protected UICompositeToggle toggleRaidState;
	[SerializeField] protected UILabel raidMaxSubjugationCountLabel;
	[SerializeField] protected UILabel raidNowSubjugationCountLabel;
	[SerializeField] protected UILabel subjugationRewardTitleLabel;
	[SerializeField] protected UILabel subjugationRewardLabel;
	[SerializeField] protected UIPanel footerPanel;
	[SerializeField] protected UICanvasWidgetBase canvasBase;
	[SerializeField] protected UIPartsStatusRank Status_Rank;
	[SerializeField] protected UIScrollStringFont Marquee;
	[SerializeField] protected UIPartsOpenDay OpenDay_CountDown;
	[SerializeField] protected UIPartsCountDownTimer CountDownTimer;
	//通常
	[Header("通常ステージ時")]
	[SerializeField] protected GameObject normalStageAnimation;
	[SerializeField] protected UICompositeToggle toggleAreaArrow;
	[SerializeField] List<UICompositeToggle> toggleTreasure;
	[SerializeField] List<GameObject> treasureEffects;
	[SerializeField] List<UICompositeToggle> toggleStageObject;
	[SerializeField] List<GameObject> stageEffects;
	[SerializeField] List<UICompositeToggle> toggleEncountableEgg;
	[SerializeField] protected UILabel nowStageLabel;
	[SerializeField] protected UILabel nowAreaRewardTitleLabel;
	[SerializeField] protected UILabel nowAreaRewardNameLabel;
	[SerializeField] protected UIBar normalStageProgressBar;
	[SerializeField] protected UILabel normalStageProgressLabel;
	//エクストラ
	[Header("エクストラステージ時")]
	[SerializeField] protected GameObject extraStageAnimation;
	[SerializeField] protected UILabel nowLoopCountLabel;
	[SerializeField] protected UIBar extraStageProgressBar;
	[SerializeField] protected UILabel extraStageProgressLabel;
	[SerializeField] protected UILabel extraNowAreaRewardNameLabel;
	[SerializeField] List<UICompositeToggle> extraToggleEncountableEgg;
	#endregion
	/// <summary>
	/// Only the countdown callback sets this to true, and Init resets it to false. While it is
	/// true, the quest button shows an end message instead of starting a quest.
	/// </summary>
	bool eventExecEnd;

	/// <summary>
	/// These are filled by Init from the quest list, and IsExtra, SettingGameObject and GoQuest
	/// read them.
	/// </summary>
	uWorldListData currentWorldData;
	uAreaListData currentAreaData;
	uQuestListData currentQuestData;
	int currentFloor;
	int currentAreaFloor;

	int opMovieId;
	int edMovieId;
	/// <summary>
	/// This guards the end-message OK callback, so the top screen is requested only once.
	/// </summary>
	bool isEndMovie;

	protected override IEnumerator Init()
	{
		// Without a banner this is null. With one, it is the local movie record whose id equals
		// the banner's displayData1.
		var _movie = masterDataManager.eventWork.BannerData_MetalRush != null ? masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.EventLocalMovieId == masterDataManager.eventWork.BannerData_MetalRush.displayData1) : null;

		if (_movie != null)
		{
			opMovieId = _movie.OpId1st;
			edMovieId = _movie.EdId;
		}
		else
		{
			// These ids are used when no matching movie record is found.
			opMovieId = 90001;
			edMovieId = 90002;
		}

		var apiList = new List<APIRequestBase>();
		apiList.Add(new APIRequestMetalRushList());
		var request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.METAL_RUSH);
		apiList.Add(request);
		// The list is requested only when it is not cached, because IsWatchedEnterExtraMovie reads
		// it right after this access.
		if (masterDataManager.Instance.UserWorldQuestMovieList == null) apiList.Add(new APIRequestWorldQuestMovieList());

		yield return APIAgent.Instance.Access<uMetalRushQuestList>(
			apiList
			, x =>
			{
				int currentMissionProgress;
				// The out parameters fill the world, area and floor fields, and the mission
				// progress is discarded.
				currentQuestData = APISupport.CurrentQuest(masterDataManager.Instance.MetalRushQuestList.worldList, out currentWorldData, out currentAreaData, out currentMissionProgress, out currentAreaFloor, out currentFloor);
			}
			, e =>
			{
			}
			, false
		);

		// PlayEnterExtraMovie checks the flag again and does nothing if the movie was already
		// watched.
		if (IsExtra() == true && IsWatchedEnterExtraMovie() == false)
		{
			PlayEnterExtraMovie();
			InitFailed();
			yield break;
		}

		canvasBase.CanvasIn();
		//フィルターはオンにしない
		UIPartsCommonBack common = UIPartsCommonBack.Create(footerPanel, false, null);
		common.ForceSetButton("UIScreenLoginBonus", 1);
		UIPartsPocoSystem.Create(footerPanel, false);

		Status_Rank.UpdateStatusRank();

		eventExecEnd = false;
		var startTime = RsSingleton<BattleManager>.Instance.GetMetalExecStartDate();
		var endTime = RsSingleton<BattleManager>.Instance.GetMetalExecEndDate();

		var nowTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
		var remain = endTime - nowTime;

		// TimeSpan.Days truncates toward zero. A remainder of 23 hours gives 0 and counts as the
		// last day, while 1 day 2 hours gives 1, so no countdown is armed. A negative remainder
		// also counts as the last day.
		bool isLastDay = remain.Days <= 0;

		if (isLastDay == true)
		{
			OpenDay_CountDown.SetData(startTime, endTime);

			// This is Unity's null check. Without a timer, eventExecEnd never becomes true on this
			// screen.
			if (CountDownTimer)
			{
				CountDownTimer.SetEndTime(endTime);
				CountDownTimer.CountdownFinishCallback = OnFinishEventExec;
			}
		}

		//マスターデータが居ると言う事はフルアクセスを終えている
		if (masterDataManager.Instance.MetalRushQuestList != null)
		{
			var reqList = new List<APIRequestBase>();
			var reqSubReward = new APIRequestMetalRushSubjugationReward();
			reqList.Add(reqSubReward);
			var reqSelfRanking = new APIRequestMetalRushRankingData();
			// Both ranking requests use the first world's id, and the total ranking asks for up to
			// 100 entries from the start.
			reqSelfRanking.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
			reqList.Add(reqSelfRanking);
			var reqTotalRanking = new APIRequestMetalRushRankingList();
			reqTotalRanking.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
			reqTotalRanking.offset = 0;
			reqTotalRanking.limit = 100;
			reqList.Add(reqTotalRanking);
            reqList.Add(new APIRequestSystemGetTime());
            reqList.Add(new APIRequestUserStatus());
            yield return APIAgent.Instance.Access<APIResponseBase>(
				reqList
				, x =>
				{
					// Filling runs only when this batch succeeds, so if the quest list is missing
					// or the batch fails, the screen keeps its prefab state.
					SettingGameObject();
				}
				, e =>
				{
				}
			);
		}

		yield break;
	}

	/// <summary>
	/// This fills every widget from cached master data. It needs both request batches done, since
	/// it reads the marquee, ranking, subjugation reward and quest state.
	/// </summary>
	void SettingGameObject()
	{
		//マーキー
		Marquee.SetTextList(masterDataManager.Instance.UserMarquee.MarqueeTextList);
		Marquee.ReStart();

		//背景
		toggleBottom.SetBooleanValue(IsExtra());
		// The four background toggles and the choice of animation all follow IsExtra.
		toggleTitle.SetBooleanValue(IsExtra());
		toggleBG.SetBooleanValue(IsExtra());
		toggleHeaderBG.SetBooleanValue(IsExtra());

		if (IsExtra() == false)
		{
			normalStageAnimation.SetActive(true);
		}
		else
		{
			extraStageAnimation.SetActive(true);
		}

		//ボスクエスト
		int killCnt = 0;
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
            var rankingData = masterDataManager.Instance.MetalRushRankingDataList;
			// The kill count is the first ranking entry's kingEggCount, and 0 when there is no
			// ranking data.
			if (rankingData != null)
				killCnt = rankingData.ranking[0].kingEggCount;
		}
		raidMaxSubjugationCountLabel.text = "/20";
		raidNowSubjugationCountLabel.text = killCnt.ToString();
		if (masterDataManager.Instance.MetalRushSubjugationReward != null)
		{
			//全部の取得が終わってるか見る
			uMetalRushSubjugationRewardStatus _unrecievedStatus = null;
			bool _isAllClear = false;
			// The loop stops at the first status with receiveFlg 0. For flags 1,1,0 it stops at
			// the third, _isAllClear is false, and that status's count and reward are shown. An
			// empty rewardStatus leaves _isAllClear false, so the toggle is set true.
			foreach (var status in masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus)
			{
				if (status.receiveFlg == 0)
				{
					_isAllClear = false;
					_unrecievedStatus = status;
					break;
				}
				_isAllClear = true;
			}
			toggleRaidState.SetBooleanValue(_isAllClear == false);

			if (_unrecievedStatus != null && _unrecievedStatus.rewardList != null)
			{
				// Only the first reward of the first unreceived status is shown.
				var lastRewardStatus = _unrecievedStatus.rewardList[0];
				var subReward = masterDataManager.Instance.MasterExtendRewardList.Find(x => x.ExtendRewardId == lastRewardStatus.extendRewardId).ConvartRewardData();
				subjugationRewardTitleLabel.text = _unrecievedStatus.count.ToString() + "体討伐で";
				subjugationRewardLabel.text = subReward.GetRewardNameWithNum();
			}
		}
		else
		{
			// With no reward data the title shows zero, the reward name is blank and the toggle is
			// off.
			subjugationRewardTitleLabel.text = "0体討伐で";
			subjugationRewardLabel.text = string.Empty;
			toggleRaidState.SetBooleanValue(false);
		}


		//ステージ
		if (IsExtra() == false)
		{
			// The area number is worldAreaId modulo 100. For 1003 that is 3, which gives a stage
			// label of "3-" plus the priority, arrow index 2, treasure toggles from index 2 on set
			// true, and treasure effect index 2.
			var areaCount = currentQuestData.worldAreaId % 100;
			var priority = currentQuestData.displayPriority;

			var missionReward = UISupporter.GetWorldAreaClearReward(currentQuestData.worldAreaId);
			var missionName = "なし";
			if (missionReward)
			{
				missionName = AssetSupport.GetAssetNameAndNum(missionReward.AssetCategoryId, missionReward.AssetValue, missionReward.AssetNum);
			}

			// The priority wraps into five slots: 7 gives 2, and 10 gives 0, which becomes 5, so
			// stage effect index 4 is used.
			var objPriority = priority % 5;
			if (objPriority == 0) objPriority = 5; // 1 ~ 5

			nowStageLabel.text = areaCount + "-" + priority;
			toggleAreaArrow.SetIndexValue(areaCount - 1);
			for (int i = 0; i < toggleTreasure.Count; ++i)
			{
				// Toggles at or after the current area's index are set true, and earlier ones
				// false.
				toggleTreasure[i].SetBooleanValue(i >= (areaCount - 1));
			}
			for (int i = 0; i < toggleStageObject.Count; ++i)
			{
				toggleStageObject[i].SetBooleanValue(i >= (objPriority - 1));
			}
			// Every effect is turned off first so that just one treasure effect and one stage
			// effect end up active. The lists need at least areaCount and objPriority entries.
			foreach (var eff in treasureEffects)
			{
				eff.SetActive(false);
			}
			foreach (var eff in stageEffects)
			{
				eff.SetActive(false);
			}
			treasureEffects[areaCount - 1].SetActive(true);
			stageEffects[objPriority - 1].SetActive(true);

			// Progress is read as a percentage, so 45 fills the bar to 0.45.
			normalStageProgressBar.ValueRate = currentQuestData.progress / 100f;
			normalStageProgressLabel.text = currentQuestData.progress.ToString();
			nowAreaRewardTitleLabel.text = "ステージ" + areaCount + "クリア報酬";
			nowAreaRewardNameLabel.text = missionName;
		}
		else
		{
			// Extra mode shows the world's loop count in place of the stage, arrow and treasure
			// displays.
			var loopCount = masterDataManager.Instance.MetalRushQuestList.worldStatus.loopNum;
			nowLoopCountLabel.text = loopCount.ToString();

			extraStageProgressBar.ValueRate = currentQuestData.progress / 100f;
			extraStageProgressLabel.text = currentQuestData.progress.ToString();
		}


		//遭遇可能な卵
		if (IsExtra())
		{
			// All egg toggles are cleared first. Then each world egg entry for the current quest
			// turns on the toggle at eggId minus 1, so eggId 1 maps to index 0.
			foreach (var encountableEgg in extraToggleEncountableEgg)
			{
				encountableEgg.SetBooleanValue(false);
			}
			if (masterDataManager.Instance.WorldEggM != null)
			{
				int questID = currentQuestData.worldQuestId;
				var worldEggList = masterDataManager.Instance.WorldEggM.masterData.worldEggM.FindAll(x => x.worldQuestId == questID);
				foreach (var worldEgg in worldEggList)
				{
					extraToggleEncountableEgg[worldEgg.eggId - 1].SetBooleanValue(true);
				}
			}
		}
		else
		{
			foreach (var encountableEgg in toggleEncountableEgg)
			{
				encountableEgg.SetBooleanValue(false);
			}
			if (masterDataManager.Instance.WorldEggM != null)
			{
				int questID = currentQuestData.worldQuestId;
				var worldEggList = masterDataManager.Instance.WorldEggM.masterData.worldEggM.FindAll(x => x.worldQuestId == questID);
				foreach (var worldEgg in worldEggList)
				{
					toggleEncountableEgg[worldEgg.eggId - 1].SetBooleanValue(true);
				}
			}
		}
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, canvasBase.FadeIn(false));

		if (eventExecEnd == false)
		{
			//エリア報酬と入れ替わりでtrueになるフラグだから、エリア報酬表示前にOPムービーを見ると適切に動かない
			//本来はboolだが、失敗時を考慮して、内部でfalseにはしない
			if (RsSingleton<SaveDataManager>.Instance.localSaveData.isMetalRash)
			{
				// The flag is cleared and saved only when it was set, and only while the event has
				// not ended.
				RsSingleton<SaveDataManager>.Instance.localSaveData.isMetalRash = false;
				RsSingleton<SaveDataManager>.Instance.Save();
			}
		}

		// This either starts the reward dialog or hides the barrier right away.
		DisplayAreaReward();
	}

	/// <summary>OP～ED間でページ遷移は無し
	/// だからflgは遷移元で設定しておく
	/// </summary>
	public void SetAreaReward(bool sw)
	{
        // The pending reward is cleared first, so sw false or any missing level of execution data
        // leaves none. When sw is true and all levels exist, the first area reward entry is kept
        // for OnShown.
        SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM041);
		masterDataManager.Instance.metalRushAreaReward = null;
		if (sw == true)
		{
			if (masterDataManager.Instance.MetalRushExecutionData != null)
			{
				if (masterDataManager.Instance.MetalRushExecutionData.rewardList != null)
				{
					if (masterDataManager.Instance.MetalRushExecutionData.rewardList.areaRewardList != null)
					{
						masterDataManager.Instance.metalRushAreaReward = masterDataManager.Instance.MetalRushExecutionData.rewardList.areaRewardList[0];
					}
				}
			}
		}
	}
	void DisplayAreaReward()
	{
		// With nothing pending, the barrier is hidden now. Otherwise it stays until the reward
		// dialog's callback.
		if (masterDataManager.Instance.metalRushAreaReward != null)
		{
			StartCoroutine(co_DisplayAreaReward());
		}
		else
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
		}
	}
	IEnumerator co_DisplayAreaReward()
	{
		// The reward dialog opens one second after the screen is shown.
		yield return new WaitForSeconds(1f);
		var _dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, null, this);
		_dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
		var data = masterDataManager.Instance.metalRushAreaReward;
		_dialog.DirectTitle = data.prizeMessage;
		_dialog.DirectSubTitle = null;
		_dialog.SetAssetValues((masterDataManager.eAssetCategory)data.assetCategoryId, data.assetValue, data.assetNum);
		// Clearing the pending reward here keeps a later OnShown from showing the same reward
		// again.
		_dialog.Callback = () =>
		{
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
			masterDataManager.Instance.metalRushAreaReward = null;
		};
	}

	/// <summary>
	/// The last two digits of worldAreaId decide extra mode: 1006 gives 6, so it is extra, while
	/// 1005 gives 5, so it is normal.
	/// </summary>
	bool IsExtra()
	{
        int LastId = currentQuestData.worldAreaId % 100;
		return LastId >= 6;
	}

	public void OnClick_EventQuest()
	{
		// After the event ends, the button shows only a message, and its OK callback moves to the
		// top screen once through isEndMovie.
		if (eventExecEnd)
		{
			UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。"
				, UIDialog.CommandType.OK
				, (x) =>
				{
					if (isEndMovie == false)
					{
						isEndMovie = true;
						RsGUIManager.ReqScreen("MetalRash/UIScreenMetalRashTop", true);
					}
				}
			);
			return;
		}

		// The timeout callback is registered before either quest path starts.
		UISupporter.EventEndTimeOutCallback = EventTimeOutEndCallback;


		// Equal AP is enough. The check uses the current quest's needAp even in extra mode, where
		// GoExtraQuest picks a different quest.
		if (masterDataManager.Instance.UserStatus.playerInfo.Ap >= currentQuestData.needAp)
		{
			if (IsExtra())
			{
				GoExtraQuest();
			}
			else
			{
				GoQuest();
			}
		}
		else
		{
			NotStaminaPopup();
		}
	}

	public static bool IsWatchedEnterExtraMovie()
	{
		// A missing record counts as watched, so no movie plays. The list must already be loaded,
		// which Init ensures.
		var data = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == UIScreenMetalRushQuest.EnterExtraMovieId);
		if (data == null) return true;

		return data.watchedFlg;
	}
	public void PlayEnterExtraMovie()
	{
		if (IsWatchedEnterExtraMovie() == false)
		{
			// The loading dialog is pinned across two chained requests: saving the play, then
			// refreshing the movie list so the watched flag is current. Only the final success
			// hides the dialog and starts the movie.
			UIDialogLoadingConnect.ShowDialog(true, 0f, 1f / 255f, false);
			UIDialogLoadingConnect.SetIgnoreHide(true);

			var request = new APIRequestWorldMoviePlaySave();
			request.worldMovieId = EnterExtraMovieId;
			APIAgent.Instance.AccessHiddenForever<APIResponseBase>(
					request
					, res =>
					{
						var movieListRequest = new APIRequestWorldQuestMovieList();
						APIAgent.Instance.AccessHiddenForever<uWorldQuestMovieList>(
								movieListRequest
								, response =>
								{
									UIDialogLoadingConnect.SetForceHide();
									RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { 90004 }, "MetalRash/UIScreenMetalRashQuest", null);
								}
								, e => { });
					}
					, e => { });
		}
	}

	void GoQuest()
	{
		var questId = currentQuestData.worldQuestId;
		// Mission progress is always passed as 0.
		var missionProgress = 0;
		var areaId = currentAreaData.worldAreaId;
		var worldId = currentAreaData.worldId;
		UIQuest.InitQuestWork(areaId, missionProgress, questId, currentQuestData.progress);

		// The selection state is copied from the current quest, area and world before the battle
		// manager starts the quest.
		masterDataManager.questWork.SelectQuestId = currentQuestData.worldQuestId;
		masterDataManager.questWork.SelectMissionProgress = currentQuestData.progress;
		masterDataManager.questWork.SelectAreaData = currentAreaData;
		masterDataManager.questWork.SelectWorldId = currentWorldData.worldId;
		masterDataManager.questWork.SelectAreaId = currentAreaData.worldAreaId;
		masterDataManager.questWork.SelectAreaName = currentAreaData.name;
		masterDataManager.questWork.SelectQuestName = currentQuestData.name;
		masterDataManager.questWork.SelectQuestBaseBG = currentQuestData.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = currentQuestData.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = currentQuestData.displayData8;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;


		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.METAL_RUSH);
	}
	void GoExtraQuest()
	{
		// Extra mode always uses the first world, its sixth area (index 5) and that area's first
		// quest, not currentQuestData.
		uWorldListData world = masterDataManager.Instance.MetalRushQuestList.worldList[0];
		uAreaListData area = world.areaList[5];
		uQuestListData quest = area.questList[0];

		var questId = quest.worldQuestId;
		var missionProgress = 0;
		var areaId = area.worldAreaId;
		var worldId = area.worldId;
		UIQuest.InitQuestWork(areaId, missionProgress, questId, quest.progress);

		masterDataManager.questWork.SelectQuestId = quest.worldQuestId;
		masterDataManager.questWork.SelectMissionProgress = quest.progress;
		masterDataManager.questWork.SelectAreaData = area;
		masterDataManager.questWork.SelectWorldId = world.worldId;
		masterDataManager.questWork.SelectAreaId = area.worldAreaId;
		masterDataManager.questWork.SelectAreaName = area.name;
		masterDataManager.questWork.SelectQuestName = quest.name;
		masterDataManager.questWork.SelectQuestBaseBG = quest.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = quest.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = quest.displayData8;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;

		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.METAL_RUSH);
	}

	public void OnClick_EventTop()
	{
		RsGUIManager.ReqScreen("MetalRash/UIScreenMetalRashTop", true);
	}

	public void OnClick_Bannar()
	{
		UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=1&isWebViewLaunch=1");
	}
	public void OnClick_KingEggRewardList()
	{
		RsGUIManager.ReqDialog("MetalRash/UIDialogMetalrashKingEggReward");
	}
	public void OnClick_EggReward()
	{
		RsGUIManager.ReqDialog("MetalRash/UIDialogMetalrashEggReward");
	}

	/// <summary>
	/// Once the flag is set, it stays true until the next Init.
	/// </summary>
	void OnFinishEventExec()
	{
		if (eventExecEnd == false)
		{
			eventExecEnd = true;
		}
	}
	void ShowLastReward(UITexture tex2D)
	{
	}
	void NotStaminaPopup()
	{
		var dialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery");
		// One of the dialog's callbacks calls OnClick_EventQuest again, which reruns the event-end
		// and AP checks.
		dialog.BootQuestTop(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, true, null, () =>
		{
			OnClick_EventQuest();
		}, null, true);
	}

	/// <summary>
	/// The number argument is ignored, and the screen always returns to the event top.
	/// </summary>
	void EventTimeOutEndCallback(int num)
	{
		RsGUIManager.ReqScreen("MetalRash/UIScreenMetalRashTop", true);
	}

	const int EnterExtraMovieId = 10131;

    Dictionary<string, object> UnityCOnstJsonToDictionary(string jsonRaw)
    {
        // The as cast yields null when the parsed top-level value is not a JSON object.
        return MiniJSON.Json.Deserialize(jsonRaw) as Dictionary<string, object>;
    }

	/// <summary>
	/// This is true only if a record exists and is marked watched. A missing record counts as
	/// unwatched here, which is the opposite of IsWatchedEnterExtraMovie.
	/// </summary>
	bool IsWatchedFirstEd()
	{
		var _movie = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10130);
		if (_movie != null && _movie.watchedFlg) return true;
		return false;
	}
}
