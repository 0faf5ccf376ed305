/*
 * Builds the top screen of a timed event and fills it from server data. OnAwake sends the event
 * quest-list and movie-list requests, and the Init coroutine waits for them through the isDone
 * flag. Init then chooses a last-day countdown or a date-span view and sends one batched request
 * whose success runs SettingGameObject to set every label and toggle; a separate raid-boss query
 * decides whether RaidButton shows. The countdown callback sets eventExecEnd, which later changes
 * the main button state, what OnShown displays and what the quest button does. The talk buttons
 * run StartTalk, then StartTalkInitEnd, then TalkManager, and finally EndTalk, which reverses the
 * tweens.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MiniJSON;

/// <summary>
/// Event top screen; normal or extra mode comes from IsExtra, and the ended state comes from
/// eventExecEnd.
/// </summary>
public class UIScreenMetalRashTop : UIScreen
{
    /// <summary>
    /// Local x position that TalkStartObj moves to when a talk starts; EndTalk moves it back to 0.
    /// </summary>
    [SerializeField]
    private float talkMoveX;
    [SerializeField]
    private UICompositeToggle Toggle_Day;
    /// <summary>
    /// Shown when more than a day remains, and reused by ShowUIEventEnd after the event ends.
    /// </summary>
    [SerializeField]
    private UIPartsOpenDay OpenDay_Span;
    [SerializeField]
    private UIPartsOpenDay OpenDay_CountDown;
    /// <summary>
    /// Only given an end time and a finish callback on the last day.
    /// </summary>
    [SerializeField]
    private UIPartsCountDownTimer CountDownTimer;
    [SerializeField]
    private UIDragDrawer DragDrawer;
    /// <summary>
    /// Flipped once per OnCompleteDrag, so it ends up true after an odd number of completed drags.
    /// </summary>
    [SerializeField]
    private UICompositeToggle Toggle_DragDrawer;
    [SerializeField]
    private UILabel HighLowMaxWinCountLabel;
    [SerializeField]
    private UILabel HighLowNonWinCountLabel;
    [SerializeField]
    private UILabel HighLowPointBonusRateLabel;
    [SerializeField]
    private UILabel HaveMetalPointLabel;      // 所持しているメタルポイント数
    [SerializeField]
    private UILabel SelfMetalPointRankingLabel;  // 自分のメタルポイントランキング
    [SerializeField]
    private UILabel RaidMaxSubjugationCountLabel;
    [SerializeField]
    private UILabel RaidNowSubjugationCountLabel;
    [SerializeField]
    private UILabel SubjugationRewardTitleLabel;
    [SerializeField]
    private UILabel SubjugationRewardLabel;
    [SerializeField]
    private UILabel NormalQuestQuestLabel;
    [SerializeField]
    private UILabel ExtraQuestQuestLabel;
    /// <summary>
    /// Set false when every reward entry is received, and also when no reward data came back;
    /// otherwise set true.
    /// </summary>
    [SerializeField]
    private UICompositeToggle ToggleRaidState;
    [SerializeField]
    private UICompositeToggle ToggleMainBG;
    /// <summary>
    /// Index 0 or 1 is used while the event runs (extra or normal), and 2 or 3 after it ends.
    /// </summary>
    [SerializeField]
    private UICompositeToggle ToggleMainButton;
    [SerializeField]
    private UICompositeToggle ToggleBeltBG;
    [SerializeField]
    private UICompositeToggle ToggleStatusBG;
    [SerializeField]
    private GameObject GuildMemberProgressObject;
    [SerializeField]
    private UIPanel Panel_Footer;
    [SerializeField]
    private UICanvasWidgetBase Canvas_Base;
    [SerializeField]
    private UIPartsStatusRank Status_Rank;
    /// <summary>
    /// Activated only after IsWatchedFirstEd returns true.
    /// </summary>
    [SerializeField]
    private GameObject Object_MovieED;
    [SerializeField]
    private UITable Table_ButtonTable;
    /// <summary>
    /// Hidden in OnAwake and shown only if the raid-boss query finds at least one boss.
    /// </summary>
    [SerializeField]
    private GameObject RaidButton;

    [SerializeField]
    private bool debug_Extra;

    /// <summary>ステータス表示</summary>
    [SerializeField]
    private UICompositeToggle statusToggle;

    //イベント終了時演出用
    private bool eventExecEnd;
	/// <summary>
	/// Filled by APISupport.CurrentQuest in Init; IsExtra and SettingGameObject read
	/// currentQuestData, so they must run after that call.
	/// </summary>
	private uWorldListData currentWorldData;
	private uAreaListData currentAreaData;
	private uQuestListData currentQuestData;
	/// <summary>
	/// Out values from the same call; this class does not read them again.
	/// </summary>
	private int currentFloor;
	private int currentAreaFloor;
	/// <summary>
	/// Start as fixed default IDs and are replaced in Init when the banner's movie row is found.
	/// </summary>
	int opMovieId;
	int edMovieId;
    /// <summary>
    /// Set only by the success callback in OnAwake; Init polls it once per frame before reading
    /// event dates.
    /// </summary>
    bool isDone;
    /// <summary>
    /// Makes the ended-event dialog run ShowUIEventEnd at most once.
    /// </summary>
    bool isEndMovie;

    //step02() Start----------------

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
    /// Duration of both tweens; StartTalk waits 0.1 s less than this, which is 0.2 s by default.
    /// </summary>
    [SerializeField]
    private float talkMoveTime = 0.3f;

    //step02() End--------------

    protected override void OnAwake()
    {
        // Stays hidden until the raid-boss query in Init decides whether to show it.
        RaidButton.SetActive(false);
        isDone = false;
		// Both requests go through one Access call, so one success callback covers both.
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestMetalRushList());
		requestList.Add(new APIRequestMetalRushMovieList());
		
		// API
		APIAgent.Instance.Access<uMetalRushQuestList>(
			requestList,
			(response) =>
			{
                isDone = true;
			},
			(error) =>
			{
			},
			false, false, false);
    }

	protected override IEnumerator Init()
	{
        // Clears any area reward left in the shared master data.
        masterDataManager.Instance.metalRushAreaReward = null;
        //バナーデータ確定
        if (masterDataManager.eventWork.BannerData_MetalRush == null)
        {
            // Falls back to the tapped banner when no event banner has been stored yet.
            masterDataManager.eventWork.BannerData_MetalRush = masterDataManager.eventWork.TapBannerData;
        }

        //イベントムービー起動中は初期化しない
        if (RsSingleton<UISupporter>.Instance.CheckPlayEventMovie())
        {
            // Marks init as failed and fades the camera to black, so none of the setup below runs.
            InitFailed();
            RsGUIManager.CameraFadeBlackOut(0.0f, null, true);
            yield break;
        }

        //OPとEDのムービーIDだけは情報受け取る前から分かるのでここで作る
        int openingPrefabID = 90001;
        int endingPrefabID = 90002;
        if (masterDataManager.eventWork.BannerData_MetalRush != null)
        {
            EventLocalMovieData movie = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => x.EventLocalMovieId == masterDataManager.eventWork.BannerData_MetalRush.displayData1);
            if (movie != null)
            {
                openingPrefabID = movie.OpId1st;
                endingPrefabID = movie.EdId;
            }
        }
        this.opMovieId = openingPrefabID;
        this.edMovieId = endingPrefabID;

		// Starts the canvas entrance before the data arrives, so the frame shows while requests
		// are pending.
		Canvas_Base.CanvasIn();


		SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM041, 1.0f, true);

		// Adds the shared back button to the footer and forces its target.
		UIPartsCommonBack common = UIPartsCommonBack.Create(Panel_Footer, false, null);
		common.ForceSetButton("UIScreenLoginBonus",1);

		UIPartsPocoSystem.Create(Panel_Footer, false);

		Status_Rank.UpdateStatusRank();

        // Waits one frame at a time until the quest and movie lists have loaded.
        while(!isDone)
        {
            yield return null;
        }

		eventExecEnd = false;
		System.DateTime startTime = RsSingleton<BattleManager>.Instance.GetMetalExecStartDate();
		System.DateTime endTime = RsSingleton<BattleManager>.Instance.GetMetalExecEndDate();
		System.DateTime nowTime = RsSingleton<AccessTimeManager>.Instance.GetNowTime();

		LogHelper.LogWarning("now = " + nowTime.ToString());

		// TimeSpan.Days drops the partial day, so 23h59m left gives 0 (last day) and 1d2h gives 1
		// (span view); a time past the end is negative and also counts as the last day.
		TimeSpan nowSpan = endTime - nowTime;
		LogHelper.LogWarning("span = " + nowSpan.ToString());
		bool IsLastDay = (nowSpan.Days <= 0);

		// The toggle picks which OpenDay view is visible, so set it before filling either one.
		Toggle_Day.booleanValue = IsLastDay;
		if (IsLastDay)
		{
			// Fills the countdown view and gives the timer its end time; the timer's finish
			// callback sets eventExecEnd.
			OpenDay_CountDown.SetData(startTime, endTime);

			if (CountDownTimer)
			{
				CountDownTimer.SetEndTime(endTime);
			}

			// 残り時間
			CountDownTimer.CountdownFinishCallback = this.OnFinishEventExec;
		}
		else
		{
			OpenDay_Span.SetData(startTime, endTime);
		}

		// Loads the talk master that StartTalkInitEnd later selects by the same key.
		yield return RsUtil.StartCoroutineSafe(this, RsSingleton<TalkManager>.Instance.LoadTalkMasterAsync("evt_talk_metalrash_fukidashi", null));

		// If the quest list is missing, the batch below is skipped and SettingGameObject never
		// runs, so the labels keep their prefab values.
		if (masterDataManager.Instance.MetalRushQuestList != null)
		{
			masterDataManager.Instance.MetalRushQuestList.DumpLog();
            int worldFloor;
            currentQuestData = APISupport.CurrentQuest(masterDataManager.Instance.MetalRushQuestList.worldList, out currentWorldData, out currentAreaData, out worldFloor, out currentAreaFloor, out currentFloor);

			List<APIRequestBase> reqList = new List<APIRequestBase>();
			APIRequestMetalRushSubjugationReward reqSubReward = new APIRequestMetalRushSubjugationReward();
			reqList.Add(reqSubReward);

			APIRequestMetalRushRankingData reqSelfRanking = new APIRequestMetalRushRankingData();
			// The first world in the list gives the world id for both ranking requests.
			reqSelfRanking.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
			reqList.Add(reqSelfRanking);

			APIRequestMetalRushRankingList reqTotalRanking = new APIRequestMetalRushRankingList();
			reqTotalRanking.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
			reqTotalRanking.offset = 0;
			// Asks for the top 100 entries, starting from the first.
			reqTotalRanking.limit = 100;
			reqList.Add(reqTotalRanking);
            reqList.Add(new APIRemoteMaster_WorldEgg());
			reqList.Add(new APIRequestSystemGetTime());
			reqList.Add(new APIRequestTeamInfo());

			// All six requests go in one call, so SettingGameObject runs only after they all
			// succeed; the error callback leaves the screen unfilled.
			yield return APIAgent.Instance.Access<APIResponseBase>(reqList,
			                                   (response) =>
			{
				SettingGameObject();
			},
			                                   (error) =>
			{
			},
			                                   false, false, false);
        }

        //ここから、表示中のレイドボスが在るかの処理
        APIRequestRaidbossList request = new APIRequestRaidbossList();
        // Not yielded, so Init finishes while this request is still pending.
        APIAgent.Instance.Access<uUserRaidbossList>(request,
                                           (response) =>
                                           {
                                               uRaidbossListData list = masterDataManager.Instance.UserRaidbossList.raidbossList;
                                               int count = 0;
                                               // Adds up the four boss lists and counts a null list
                                               // as 0; for example, two rare assist bosses with the
                                               // other lists null gives 2, which shows the button.
                                               count += list.rareRaidList.assistRaidboss == null ? 0 : list.rareRaidList.assistRaidboss.Count;
                                               count += list.areaRaidList.assistRaidboss == null ? 0 : list.areaRaidList.assistRaidboss.Count;
                                               count += list.rareRaidList.ownerRaidboss == null ? 0 : list.rareRaidList.ownerRaidboss.Count;
                                               count += list.areaRaidList.ownerRaidboss == null ? 0 : list.areaRaidList.ownerRaidboss.Count;
                                               bool isActive = count > 0;
                                               RaidButton.SetActive(isActive);
                                           },
                                           (error) =>
                                           {
                                           },
                                           null, false, false, false);

    }

	private void SettingGameObject()
	{

		// Extra mode turns on the main and status backgrounds and turns off the belt background;
		// normal mode does the reverse.
		ToggleMainBG.SetBooleanValue(IsExtra());
		ToggleStatusBG.SetBooleanValue(IsExtra());
		ToggleBeltBG.SetBooleanValue(!IsExtra());
		// SettingGameObject is called from Init just after eventExecEnd is reset, so this usually
		// picks index 0 or 1.
		if (!eventExecEnd)
		{
			//通常版かエクストラかどうかで ボタンの状態を決める
			if (IsExtra())
			{
                ToggleMainButton.SetIndexValue(0);
			}
			else
			{
                ToggleMainButton.SetIndexValue(1);
			}
		}
		else
		{
			if (IsExtra())
			{
                ToggleMainButton.SetIndexValue(2);
			}
			else
			{
                ToggleMainButton.SetIndexValue(3);
			}
		}



		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			// The first ranking entry is read as the player's own status.
			uMetalRushRankingData data = masterDataManager.Instance.MetalRushRankingDataList.ranking[0];

			if (masterDataManager.Instance.MasterMetalRushEggPointDataList != null)
			{
				int winningCount = data.status.nowWin;
				// Win counts above 6 share the row for 6; for example, nowWin 9 looks up Win == 6.
				if (winningCount >= 6)
				{
					winningCount = 6;
				}
				// Only rows for EggId 1 are searched; if none matches, the rate shows "1.0".
				MetalRushEggPointData pointData = masterDataManager.Instance.MasterMetalRushEggPointDataList.Find(x => x.EggId == 1 && x.Win == winningCount);
				if (pointData != null)
				{
                    // Rate is stored times 100; a Rate of 150 shows as "1.5".
                    HighLowPointBonusRateLabel.text = string.Format("{0:0.0}", pointData.Rate / 100f); 
				}
				else
				{
                    HighLowPointBonusRateLabel.text = "1.0";
				}
			}
			else
			{
                HighLowPointBonusRateLabel.text = "1.0";
			}


            HighLowMaxWinCountLabel.text = data.status.maxWin.ToString();
            HighLowNonWinCountLabel.text = data.status.nowWin.ToString();
            // "#,0" adds thousands separators, so 12345 shows as "12,345".
            HaveMetalPointLabel.text = string.Format("{0:#,0}", data.point);
			// With zero or negative points, the rank shows dashes instead of a number.
			if (data.point <= 0)
			{
				SelfMetalPointRankingLabel.text = @"----";
			}
			else
			{
				SelfMetalPointRankingLabel.text = string.Format("{0:#,0}", data.ranking);
			}

		}
		else
		{
            HighLowMaxWinCountLabel.text = "0";
            HighLowNonWinCountLabel.text = "0";
            HighLowPointBonusRateLabel.text = "1.0";
            HaveMetalPointLabel.text = "0";
            SelfMetalPointRankingLabel.text = "----";
		}
		int DefeatCount = 0;
		if (masterDataManager.Instance.MetalRushRankingDataList != null)
		{
			uMetalRushRankingDataList rankingDataList = masterDataManager.Instance.MetalRushRankingDataList;
			if (rankingDataList != null)
			{
				// The defeat count comes from the same first ranking entry.
				DefeatCount = rankingDataList.ranking[0].kingEggCount;
			}
		}

        // The maximum shown is a fixed "/20", not read from data.
        RaidMaxSubjugationCountLabel.text = @"/20";
        RaidNowSubjugationCountLabel.text = DefeatCount.ToString();

        //---------------------------
        //メタルレイドイベント報酬のやつ
        if (masterDataManager.Instance.MetalRushSubjugationReward != null)
        {
            uMetalRushSubjugationRewardStatus lastRewardStatus = null;
            bool skipFlag = false;

            // Stops at the first unreceived entry; for example, flags 1,1,0,0 select the third
            // entry and leave skipFlag false.
            foreach (uMetalRushSubjugationRewardStatus status in masterDataManager.Instance.MetalRushSubjugationReward.rewardStatus)
            {
                if (status.receiveFlg == 0)
                {
                    skipFlag = false;
                    lastRewardStatus = status;
                    break;
                }
                else
                {
                    skipFlag = true;
                }
            }


            // When every entry is received, skipFlag stays true and the toggle turns off; an empty
            // list leaves it on.
            ToggleRaidState.SetBooleanValue(!skipFlag);
            if (lastRewardStatus != null)
            {
                if (lastRewardStatus.rewardList != null)
                {
                    // Only the first reward of the chosen entry is looked up and shown.
                    LogHelper.LogWarning("reward = " + lastRewardStatus.rewardList[0].extendRewardId, "blue");
                    ExtendRewardData extendReward = masterDataManager.Instance.MasterExtendRewardList.Find(x => x.ExtendRewardId == lastRewardStatus.rewardList[0].extendRewardId);
                    // When a master reward row matches, its name and amount are shown with the
                    // entry's required count.
                    if (extendReward)
                    {
                        uRewardListData rewardData = extendReward.ConvartRewardData();

                        // The title reads "<count>体討伐で", using the count of the chosen entry.
                        SubjugationRewardTitleLabel.text = lastRewardStatus.count.ToString() + "体討伐で";
                        SubjugationRewardLabel.text = rewardData.GetRewardNameWithNum();
                    }
                    else
                    {
                        SubjugationRewardTitleLabel.text = @"0体討伐で";
                        SubjugationRewardLabel.text = string.Empty;
                    }

                }
            }

        }
        else
        {
            SubjugationRewardTitleLabel.text = @"0体討伐で";
            SubjugationRewardLabel.text = string.Empty;

            ToggleRaidState.SetBooleanValue(false);
        }





        if (!IsExtra())
        {
            // Only the last two digits of each id are used; worldQuestId 107 gives 7 % 5 = 2, and
            // 110 gives 0, which is mapped to 5.
            int worldNum = currentQuestData.worldQuestId % 100;
            int areaNum = currentQuestData.worldAreaId % 100;

            int index = worldNum % 5;
            if (index == 0)
            {
                index = 5;
            }

            // Shows as "area-index"; worldAreaId 203 with index 5 gives "3-5".
            NormalQuestQuestLabel.text = areaNum + "-" + index;
        }
        else
        {
            // Extra mode shows the loop count instead of a stage number.
            int eggNum = masterDataManager.Instance.MetalRushQuestList.worldStatus.loopNum;
            ExtraQuestQuestLabel.text = eggNum.ToString();
        }


        // Without team data, the guild progress board is drawn in grayscale and its button tween
        // is disabled.
        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            if (GuildMemberProgressObject != null)
            {
                UITexture imageBoard = GuildMemberProgressObject.GetComponent<UITexture>();
                UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
                if (imageBoard != null)
                {
                    imageBoard.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
                }
                if (btnTween != null)
                {
                    UISupporter.SetEnableButtonTween(btnTween, false);
                }
            }
        }




        // Shows the ED movie object and repositions the table so the button layout includes it.
        if (IsWatchedFirstEd())
        {
            Object_MovieED.SetActive(true);
            Table_ButtonTable.Reposition();
        }
    }


	protected override void OnShown()
	{
		base.OnShown();

        // Fades the canvas in without blocking OnShown.
        RsUtil.StartCoroutineSafe(this, Canvas_Base.FadeIn(false));

		
		// While the event runs, the status toggle is turned off; after the end, the ended view is
		// shown instead.
		if(!eventExecEnd)
		{
            statusToggle.SetBooleanValue(false);

			// イベント取得のリセット
			if (RsSingleton<SaveDataManager>.Instance.localSaveData.isMetalRash)
			{
				RsSingleton<SaveDataManager>.Instance.localSaveData.isMetalRash = false;
				RsSingleton<SaveDataManager>.Instance.Save();
			}
		}
        else
        {
            ShowUIEventEnd();
        }

		// Removes the barrier in front of the current screen once the screen is visible.
		RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.InfrontCurrent);
	}




	/// <summary>
	/// Refreshes team info first, because the click guard used older data; if there is still no
	/// team, it greys out the board, shows a dialog and stops.
	/// </summary>
	IEnumerator co_GuildMemberProgress()
	{
        APIRequestTeamInfo _req = new APIRequestTeamInfo();
        yield return APIAgent.Instance.Access<uTeamInfo>(_req,
                                            (_res) =>
                                            {
                                            },
                                            (error) =>
                                            {

                                            });

        if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.teamData == null)
        {
            if (GuildMemberProgressObject != null)
            {
                UITexture imageBoard = GuildMemberProgressObject.GetComponent<UITexture>();
                UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();

                if (imageBoard != null)
                {
                    imageBoard.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
                }
                if (btnTween != null)
                {
                    UISupporter.SetEnableButtonTween(btnTween, false);
                }
            }
            // Tells the player they belong to no guild.
            UIDialogMsg.ShowDialog(string.Empty, "ギルドに所属していません", UIDialog.CommandType.OK, (_res) =>
            {
            });
            yield break;
        }

        APIRequestTeamEventProgressList request = new APIRequestTeamEventProgressList();
        // Uses the same first-world id as the ranking requests, which OnClick_GuildMemberProgress
        // checks exists.
        request.worldId = masterDataManager.Instance.MetalRushQuestList.worldList[0].worldId;
        // The button tween is turned back on only in this success callback.
        yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request,
                                            (res) =>
                                            {
                                                UIDialogEventGuildMemberStatus dialog = RsGUIManager.ReqDialog<UIDialogEventGuildMemberStatus>("UIDialogEventGuildMemberStatus");
                                                dialog.SetView(BattleManager.QUEST_TYPE.METAL_RUSH);
                                                UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
                                                if (btnTween != null)
                                                {
                                                    UISupporter.SetEnableButtonTween(btnTween, true);
                                                }
                                            },
                                           (error) =>
                                           {
                                           });

	}

	/// <summary>
	/// The last two digits of worldAreaId decide the mode; 306 gives 6 and is extra, while 305 is
	/// normal. currentQuestData must be set.
	/// </summary>
	private bool IsExtra()
	{
        int area = currentQuestData.worldAreaId % 100;
        if (area >= 6)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

	/// <summary>
	/// Turns on the status display and shows the full start-to-end span in place of the countdown.
	/// </summary>
	private void ShowUIEventEnd()
	{
        statusToggle.SetBooleanValue(true);

		Toggle_Day.SetBooleanValue(false);
		//終了
		System.DateTime startTime = RsSingleton<BattleManager>.Instance.GetMetalExecStartDate();
		System.DateTime endTime = RsSingleton<BattleManager>.Instance.GetMetalExecEndDate();

		OpenDay_Span.SetData(startTime, endTime);
	}

	/// <summary>
	/// Before the end, opens the quest screen; after the end, shows a notice whose OK switches to
	/// the ended view once.
	/// </summary>
	public void OnClick_EventQuest()
	{
        if ( eventExecEnd == false)
        {
            RsGUIManager.ReqScreen<UIScreenMetalRushQuest>("MetalRash/UIScreenMetalRashQuest");
        }
        else
        {
            UIDialogMsg.ShowDialog(string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK,
                                       (_res) =>
                                        {
                                            if (isEndMovie == false)
                                            {
                                                isEndMovie = true;
                                                ShowUIEventEnd();
                                            }
                                        });
        }
	}

	public void OnClick_EventMenu()
	{
		// Opening the drawer this way does not touch Toggle_DragDrawer; only OnCompleteDrag flips
		// it.
		DragDrawer.Opened = true;
	}

	public void OnCompleteDrag()
	{
		Toggle_DragDrawer.booleanValue = !Toggle_DragDrawer.booleanValue;
	}

	public void OnClick_CloseEventMenu()
	{
		DragDrawer.Opened = false;
	}

	public void OnClick_QuestSelect()
	{
        // Puts a barrier in front of everything before requesting the world select dialog.
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        UIDialog dialog = RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect", true);
		if(dialog != null)
		{
			// Clears the animator end-take name only when the dialog was created.
			RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
		}
	}


	/// <summary>
	/// Returns without feedback if the quest list, a non-empty world list or team data is missing;
	/// the coroutine needs worldList[0].
	/// </summary>
	public void OnClick_GuildMemberProgress()
	{
		if (masterDataManager.Instance.MetalRushQuestList == null)
		{
			return;
		}
		if (masterDataManager.Instance.MetalRushQuestList.worldList == null
		    || masterDataManager.Instance.MetalRushQuestList.worldList.Count <= 0)
		{
			return;
		}
		if (masterDataManager.Instance.UserTeamInfo == null
		    || masterDataManager.Instance.UserTeamInfo.teamData == null)
		{
			return;
		}

		// Disables the button tween to stop repeat taps until the progress request succeeds.
		UIButtonTween btnTween = GuildMemberProgressObject.GetComponent<UIButtonTween>();
		if (btnTween != null)
		{
			UISupporter.SetEnableButtonTween(btnTween, false);
		}

		RsUtil.StartCoroutineSafe(this, co_GuildMemberProgress());


	}


	public void OnClick_HelpMetalRash()
	{
		// The help page URL comes from a message key, so it can change without a code change.
		string url = masterDataManager.Instance.MessageForKey("URL_METALRUSH_0");
		UIDialogWebView.ShowDialog("メタルラッシュとは", url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}


	public void OnClick_HelpExtra()
	{
		string url = masterDataManager.Instance.MessageForKey("URL_METALRUSH_1");
		UIDialogWebView.ShowDialog("キングエッグとは", url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}


	public void OnClick_EventPresentList()
	{
		string url = masterDataManager.Instance.MessageForKey("URL_METALRUSH_2");
		UIDialogWebView.ShowDialog("イベント報酬一覧", url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}


	public void OnClick_OpMovie()
	{
        // Plays the stored opening movie id as a one-item list and passes this screen's path along
        // with it.
        List<int> movieList = new List<int>(){ opMovieId };
        RsSingleton<UISupporter>.Instance.PlayOp(movieList, "MetalRash/UIScreenMetalRashTop");
	}


	public void OnClick_EdMovie()
	{
        // Uses the same PlayOp call as the opening, with the ending id.
        List<int> movieList = new List<int>() { edMovieId };
        RsSingleton<UISupporter>.Instance.PlayOp(movieList, "MetalRash/UIScreenMetalRashTop");
	}

	
	public void OnClick_KingEggRewardList()
	{
        // Opens the reward list dialog with no setup.
        RsGUIManager.ReqDialog("MetalRash/UIDialogMetalrashKingEggReward");
    }

	public void OnClick_Ranking()
	{
		// Opens the web help dialog for the URL_METALRUSH_3 message key.
		string url = masterDataManager.Instance.MessageForKey("URL_METALRUSH_3");
		UIDialogWebView.ShowDialog("ヘルプ", url, UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
	}

	/// <summary>
	/// Only sets the flag; the UI changes show up on the next OnShown, SettingGameObject or quest
	/// button tap.
	/// </summary>
	private void OnFinishEventExec()
	{
		if (!eventExecEnd)
		{
			eventExecEnd = true;
		}
	}

	private void ShowLastReward(UITexture tex2D)
	{


	}

	private Dictionary<string, object> UnityCOnstJsonToDictionary(string jsonRaw)
	{
		Dictionary<string, object> rewardData = null;
		rewardData = Json.Deserialize(jsonRaw) as Dictionary<string, object>;
		return rewardData;
	}

	/// <summary>
	/// Returns true only when the movie row with this fixed id exists and is marked watched; a
	/// missing row counts as not watched.
	/// </summary>
	private bool IsWatchedFirstEd()
	{
		uWorldMovieListData data = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10130);
		if (data != null && data.watchedFlg == true)
		{
			return true;
		}
		return false;
	}




    //------------------step02() Start-----------------

    private void OnClick_Talk()
    {
        // Runs the entrance tween, then starts the "START" talk from the callback.
        RsUtil.StartCoroutineSafe(this, StartTalk(
            delegate ()
            {
                StartTalkInitEnd("START");
            }));
    }

    IEnumerator StartTalk(Action Callback)
    {
        // Blocks footer input until EndTalk releases it.
        UIFaceFooter.Instance.SetGuardCollider(true);

        //移動演出
        RsSingleton<TalkManager>.Instance.SetRemainType(TalkManager.REMAIN_TYPE.RESET);
        // Resets how long the talk stays and closes any open talk before the new one starts.
        RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
        if (TalkHideObj != null)
        {
            // Fades the hidden object out over 0.2 s.
            TweenAlpha.Begin(TalkHideObj, 0.2f, 0);
        }

        // Moves TalkStartObj to talkMoveX and scales it to 1.2 with a spring ease.
        iTween.MoveTo(TalkStartObj, iTween.Hash(
            "x", talkMoveX,
            "islocal", true,
            "time", talkMoveTime,
            "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(TalkStartObj, iTween.Hash(
            "x", 1.2f,
            "y", 1.2f,
            "z", 1.2f,
            "islocal", true,
            "time", talkMoveTime,
            "easetype", iTween.EaseType.spring));

        // Waits 0.1 s less than the tween, so the talk starts just before the movement settles.
        yield return new WaitForSeconds(talkMoveTime - 0.1f);
        if (Callback != null)
        {
            Callback();
        }
    }

    private void StartTalkInitEnd(string TalkKey)
    {
        // Sets up the talk with the key loaded in Init, attaches the navigator character and the
        // skip button, and then starts it.
        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
        RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_metalrash_fukidashi");

        RsSingleton<TalkManager>.Instance.AddTalkCharaEx(NaviChara, "SAKURA");
        RsSingleton<TalkManager>.Instance.SetSkipButton(SkipButton);
        // When the talk ends, EndTalk runs to undo the entrance tween.
        RsSingleton<TalkManager>.Instance.StartTalk(TalkKey, (x) => { EndTalk(); }, TalkCommand.POSITION.LOBBY, TalkManager.REMAIN_TYPE.RESET, true);
    }

    private void EndTalk()
    {
        if (TalkHideObj != null)
        {
            // Fades the hidden object back to full opacity.
            TweenAlpha.Begin(TalkHideObj, 0.2f, 1);
        }

        // Returns TalkStartObj to x 0 and scale 1 with the same timing and ease as the entrance.
        float moveX = 0f;
        //移動演出
        iTween.MoveTo(TalkStartObj, iTween.Hash(
            "x", moveX,
            "islocal", true,
            "time", talkMoveTime,
            "easetype", iTween.EaseType.spring));
        iTween.ScaleTo(TalkStartObj, iTween.Hash(
            "x", 1.0f,
            "y", 1.0f,
            "z", 1.0f,
            "islocal", true,
            "time", talkMoveTime,
            "easetype", iTween.EaseType.spring));

        // Releases the footer input block set in StartTalk.
        UIFaceFooter.Instance.SetGuardCollider(false);
    }

    //------------------step02() End-----------------

    //レイドリスト起動
    public void OnClick_RaidList()
    {
        //データ更新
        masterDataManager.WaitForLoadMaster(masterDataManager.LoadMasterType.ALL, () =>
       {
           // After master data loads, shows a barrier and loading dialog, refreshes the raid-boss
           // list, and then opens the raid list dialog.
           RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

           UIDialogLoadingBarrier.ShowDialog(0, false);

           APIRequestRaidbossList request = new APIRequestRaidbossList();
           APIAgent.Instance.Access<uUserRaidbossList>(request,
                                              (response) =>
                                              {

                                                  System.Action<int> callback = (x) =>
                                                  {
                                                      
                                                  };

                                                  // Passes an empty callback to the raid list dialog.
                                                  RsGUIManager.ReqDialog("QuestUI/UIDialogRaidList", true, callback, null, false);
                                              },
                                              (error) =>
                                              {
                                              },
                                              null, false, false, false);

       }, false);
    }

    public void OnClick_MetalPointRanking()
    {
        UIDialogCommonRanking uid = RsGUIManager.ReqDialog<UIDialogCommonRanking>("UIDialogCommonRanking");
        // The ranking type is set right after the dialog is created.
        uid.RankingType = UIDialogCommonRanking.eRankingType.MetalRushPt;
    }
}
