/*
 * Runs the event quest screen. Init reads movie ids, starts music and the footer, sets a countdown
 * on the last day, then sends one batch of API requests. Its callback finds the current quest and
 * floor and rebuilds the door step list from a JSON string. Init may then start an unwatched movie
 * before SettingGameObject picks the extra or normal layout and the sub-space variant, and fills
 * bars and labels. OnShown runs the coin reward dialog and the entry animation, then lifts
 * barriers. OnClick_Quest checks the event end and AP, fills questWork in GoQuest, GoExtraQuest or
 * GoDoorQuest, and starts the battle; these and IsExtra read the quest fields that Init's callback
 * sets, so they depend on that request having finished.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using MiniJSON;
using UnityEngine;

public class UIScreenErrandRodoriQuest : UIScreen {
	[SerializeField]
	private UILabel Label_AllPt;
	[SerializeField]
	private UITexture NextRewardItemTex;
	[SerializeField]
	private UILabel Label_NextRewardPt;
	[SerializeField]
	private UILabel Label_NextRewardName;
	[SerializeField]
	private UICompositeToggle ToggleShowNextRewards;
	[SerializeField]
	private UICompositeToggle Toggle_Logo;
	[SerializeField]
	private UICompositeToggle Toggle_BG;
	[SerializeField]
	private GameObject Main_NormalQuestUI;
	[SerializeField]
	private GameObject Main_NormalQuestAnimation;
	[SerializeField]
	private GameObject Main_ExtraQuestAnimation;
	[SerializeField]
	private UICompositeToggle Toggle_QuestMenu;
	[SerializeField]
	private UILabel Label_NowFloorNum;
	[SerializeField]
	private UITexture Texture_NowFloorReward;
	[SerializeField]
	private UILabel Label_NowFloorRewardText;
	[SerializeField]
	private List<GameObject> Object_SubFloor;
	[SerializeField]
	private List<UILabel> Label_SubFloorNum;
	[SerializeField]
	private List<UITexture> Texture_SubFloorReward;
	[SerializeField]
	private List<UILabel> Label_SubFloorRewardText;
	[SerializeField]
	private List<GameObject> Object_SubFloorDoorIcon;
	[SerializeField]
	private UIBar bar_zigen;
	[SerializeField]
	private UILabel Label_Zigen_Percent;
	[SerializeField]
	private UIBar bar_zigen_step;
	[SerializeField]
	private UILabel Label_Zigen_Step_Percent;
	[SerializeField]
	private UILabel Label_Zigen_LoopNum;
	[SerializeField]
	private UILabel Label_Zigen_TmpPoint;
	[SerializeField]
	private GameObject Main_ExtraQuestUI;
	[SerializeField]
	private UICompositeToggle Toggle_ExtraQuestUI;
	[SerializeField]
	private UIBar Bar_Extra_Step;
	[SerializeField]
	private UILabel Label_Extra_Step_Percent;
	[SerializeField]
	private UILabel Label_Extra_LoopNum;
	[SerializeField]
	private UIBar Bar_Extra_SubSpace_Step;
	[SerializeField]
	private UILabel Label_Extra_SubSpace_Step_Percent;
	[SerializeField]
	private UILabel Label_Extra_SubSpace_LoopNum;
	[SerializeField]
	private UILabel Label_Extra_SubSpace_Num;
	[SerializeField]
	private GameObject Door_Normal;
	[SerializeField]
	private GameObject Door_Extra;
	[SerializeField]
	private UIPanel Panel_Footer;
	[SerializeField]
	private UIDragDrawer DragDrawer;
	[SerializeField]
	private UICompositeToggle Toggle_DragDrawer;
	[SerializeField]
	private UIScrollStringFont Marquee;
	[SerializeField]
	private GameObject Fire_Torch;
	[SerializeField]
	private GameObject Fire_Torch_Extra;
	[SerializeField]
	private GameObject Effect_Button;
	[SerializeField]
	private GameObject Effect_Extra_Button;
	[SerializeField]
	private UIPartsStatusRank Status_Rank;
	/// <summary>
	/// Receives the loaded coin image and stays hidden; CoinGetEffect hands its texture to the coin
	/// dialog.
	/// </summary>
	[SerializeField]
	private UITexture tmpCoinTexture;
	[SerializeField]
	private UITexture Texture_RaidBanner;
	[SerializeField]
	private UIPartsOpenDay OpenDay_CountDown;
	[SerializeField]
	private UIPartsCountDownTimer CountDownTimer;
	[SerializeField]
	private GameObject Object_MovieED;
	[SerializeField]
	private UITable Table_ButtonTable;
	[SerializeField]
	private UICompositeToggle toggleNormalDimensionGateBanner;
	[SerializeField]
	private UICompositeToggle toggleExtraDimensionGateBanner;
	/// <summary>
	/// Inspector switch that makes IsSubSpace return true whatever the server data says.
	/// </summary>
	[SerializeField]
	private bool debug_SubSpace;
	/// <summary>
	/// Inspector switch that makes IsExtra return true whatever the current quest is.
	/// </summary>
	[SerializeField]
	private bool debug_Extra;
	[SerializeField]
	private GameObject extraStageEnterAnim;
	[SerializeField]
	private UILabel questMaxFloarCountLabel;
	[SerializeField]
	private UIButtonTween questButtonNormal;
	[SerializeField]
	private UIButtonTween questButtonExtra;
	
	
	private const int QUEST_NORMAL = 0;
	private const int QUEST_SUBSPACE = 1;
	private const int QUEST_EXTRA = 2;
	/// <summary>
	/// Set by the CurrentQuest call in Init's request callback. SubSpaceStepMax and QuestStepMax
	/// also write currentWorldData and currentAreaData through their out arguments.
	/// </summary>
	private uWorldListData currentWorldData;
	private uAreaListData currentAreaData;
	private uQuestListData currentQuestData;
	/// <summary>
	/// Treated as 1-based: SettingGameObject reads questList[currentFloor - 1], so floor 1 maps to
	/// index 0.
	/// </summary>
	private int currentFloor;
	private int currentAreaFloor;
	/// <summary>
	/// Set through PlayCoinEffect and read when the screen is shown, so it must be set before
	/// OnShown runs.
	/// </summary>
	private bool isGetCoinEffect;
	private bool isGetPointRewardEffect;
	/// <summary>
	/// Cleared in Init and set by OnFinishEventExec when the countdown ends; while it is set,
	/// OnClick_Quest shows the end dialog instead of starting a quest.
	/// </summary>
	private bool eventExecEnd;
	[HideInInspector]
	public bool fromTop;
	/// <summary>
	/// Taken from the movie master row that matches the banner's displayData1, or from fixed
	/// fallback ids when no row is found.
	/// </summary>
	private int opMovieId;
	private int edMovieId;
	/// <summary>
	/// Guards the end-of-event dialog callback so the top screen is requested once, even if the
	/// dialog is answered more than once.
	/// </summary>
	private bool isEndMovie;
	protected override IEnumerator Init()
	{
		EventLocalMovieData _movie = null;
		// When the banner data is null, _movie stays null and the fallback ids below are used.
		if(masterDataManager.eventWork.BannerData_ErrandRodori != null)
		{
			_movie = masterDataManager.Instance.MasterEventLocalMovieList.Find(x=>x.EventLocalMovieId == masterDataManager.eventWork.BannerData_ErrandRodori.displayData1);
		}
		if(_movie != null)
		{
			opMovieId = _movie.OpId1st;
			edMovieId = _movie.EdId;
		}
		else
		{
			opMovieId = 60001; //バグ状態を考慮して
			edMovieId = 60002;
		}

		SoundManager.BgmCrossFade (SoundManager.BGM_ID._BGM050);

        //ステータスデータの更新
        Status_Rank.UpdateStatusRank();

		// The reward stock is started as a separate coroutine and is not awaited, so Init carries
		// on while it runs.
		if (!fromTop)
		{
			//扉イベントの報酬データをストック
			StartCoroutine(RsSingleton<BattleManager>.Instance.SetDoorLastreward());
		}

		RsSingleton<BattleManager>.Instance.doorInShortAnimation = false;

		// The footer back button is redirected to OnClick_HomeButton, which goes to the my page
		// screen.
		UIPartsCommonBack common = UIPartsCommonBack.Create(Panel_Footer, false, null);
		common.ForceSetButtonFunc(OnClick_HomeButton, 1);
		UIPartsPocoSystem.Create(Panel_Footer);

		eventExecEnd = false;
		//開催期間の取得
		DateTime startTime = RsSingleton<BattleManager>.Instance.GetErrandExecStartDate();
		DateTime endTime = RsSingleton<BattleManager>.Instance.GetErrandExecEndDate();
		DateTime now = RsSingleton<AccessTimeManager>.Instance.GetNowTime();
		TimeSpan span = endTime - now;
		// TimeSpan.Days truncates, so 23 hours left gives 0 (last day) and 1 day 5 hours gives 1;
		// a span already past the end is negative and also counts as the last day.
		bool isLastDay = (span.Days <= 0);
		// The countdown and its finish callback are set up only here, so eventExecEnd can become
		// true only when the screen was opened within the last day.
		if (isLastDay)
		{
			OpenDay_CountDown.SetData(startTime, endTime);

			if (CountDownTimer)
			{
				CountDownTimer.SetEndTime(endTime);
				CountDownTimer.CountdownFinishCallback = OnFinishEventExec;
			}
		}

		// All requests go out in a single Access call, and the success callback reads every result
		// from masterDataManager.Instance.
		List<APIRequestBase> RequestList = new List<APIRequestBase>();
		RequestList.Add(new APIRequestDoorQuest());
		RequestList.Add(new APIRequestErrandRodoriQuest());
		RequestList.Add(new APIRequestDoorQuestReward());
		RequestList.Add(new APIRequestDatabaseUnityConst() { unityKey = "doorChallengeRates" });

		// スクロールテキスト用
		APIRequestUserMarquee request = new APIRequestUserMarquee();
		request.SetCategory(APIRequestUserMarquee.CATEGORY.RODOLI_EVENT);
		RequestList.Add(request);

        //ムービー
        RequestList.Add(new APIRequestErrandRodoriQuestMovieList());

        yield return APIAgent.Instance.Access<uDoorQuest>(RequestList,
			x =>
			{
                masterDataManager.Instance.DoorQuest.DumpLog();
                masterDataManager.Instance.ErrandRodoriQuest.DumpLog();
                masterDataManager.Instance.UserWorldQuestMovieList.DumpLog();

                int nextWorldBorder;
                int currentFloar;
                // CurrentQuest picks the current quest from the quest world list and fills the
                // world, area and floor fields that GoQuest and IsExtra read later.
                currentQuestData = APISupport.CurrentQuest(masterDataManager.Instance.ErrandRodoriQuest.worldList, out currentWorldData, out currentAreaData, out nextWorldBorder, out currentAreaFloor, out currentFloar);
                currentFloor = currentFloar;

                RsSingleton<BattleManager>.Instance.errandCurrentFloar = currentFloar;
				// The maximum floor is the quest count of the first area of the first world;
				// SettingGameObject shows the same count after the slash.
				RsSingleton<BattleManager>.Instance.errandMaxFloar = masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList.Count;
                //シリアライズ問題を回避するための逆シリアライズ
                if (string.IsNullOrEmpty(masterDataManager.Instance.DoorQuest.worldStatus.stepJson) == false)
                {
                    //シリアライズ問題を回避するためにすること
                    var s = "{\"jsonDataList\":" + masterDataManager.Instance.DoorQuest.worldStatus.stepJson + "}";
                    // stepJson holds a bare JSON array, which is wrapped as the jsonDataList
                    // member so CreateInstanceMethod can map it: "[{..},{..}]" becomes
                    // {"jsonDataList":[{..},{..}]}.
                    Dictionary<string, object> json = Json.Deserialize(s) as Dictionary<string, object>;
                    uDoorQuestDataStepJson dqsj = APIResponseBase.CreateInstanceMethod<uDoorQuestDataStepJson>(json);
                    masterDataManager.Instance.DoorQuestDataStepJson = dqsj;
                    masterDataManager.Instance.DoorQuestDataStepJson.DumpLog();
                }
                else
                {
                    //nullにしとかないと、まだ踏んでいない亜空間の情報を持ってきてしまう
                    masterDataManager.Instance.DoorQuestDataStepJson = null;
                }
			},
			e =>
			{
			});

        #region EXTRAムービー
        var movieData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10110);
        // First case: in the extra stage with movie 10110 not yet watched. The play-save request
        // is sent, the movie list is fetched again, effects are turned off, and movie 60101 plays
        // with this screen as the return target.
        if (IsExtra () && masterDataManager.Instance.UserWorldQuestMovieList != null && movieData != null && movieData.watchedFlg == false) {
						//ムービー再生
						//再生時にはムービー再生フラグを立てるAPIが呼ばれる
            APIRequestWorldMoviePlaySave reqMovie = new APIRequestWorldMoviePlaySave();
            reqMovie.worldMovieId = 10110;
            // Both requests use AccessHidden with empty callbacks, so their results are not read
            // here.
            yield return APIAgent.Instance.AccessHidden<APIResponseBase>(reqMovie, _ =>
            {
            }, error =>
            {
            });
			//↑ 初見として、ムービー再生フラグを取得する
            APIRequestErrandRodoriQuestMovieList mov = new APIRequestErrandRodoriQuestMovieList();
            yield return APIAgent.Instance.AccessHidden<uWorldQuestMovieList>(mov, _ =>
            {
            }, error =>
            {
            });
            EffectOff();

            //開始時のバリアを編集
            RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { 60101 }, "ErrandRodori/UIScreenErrandRodoriQuest", null);
            InitFailed();
		} else if (masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000) {
            movieData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10111);
            if (movieData != null && movieData.watchedFlg == false)
            {
                EffectOff();
                //開始時のバリアを編集
                RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
				RsSingleton<UISupporter>.Instance.PlayOp(new List<int> { 60201 }, "ErrandRodori/UIScreenErrandRodoriQuest", CallbackExtraMovieFinishCoroutine);
                InitFailed();
            }
        }
        #endregion EXTRAムービー

        //それぞれの描画は別の場所へ
        SettingGameObject ();
		yield break;
	}
    
	/// <summary>
	/// Given to PlayOp as the finish callback of the extra start movie, and returns the coroutine
	/// from TutorialManager.
	/// </summary>
	private Coroutine CallbackExtraMovieFinishCoroutine()
	{
		// EXTRA開始ムービーが再生中の場合の処理なので、ムービーが再生中かどうかの判定は不要。
		return TutorialManager.ErrandRodoriCountStopMovieEnd();
	}

	private void SettingGameObject () {
        // マーキー
        Marquee.SetTextList(masterDataManager.Instance.UserMarquee.MarqueeTextList);
        Marquee.ReStart();

		//扉イベント倍率の表示
		ToggleShowNextRewards.SetBooleanValue (masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000);
		// The next reward panel is filled only while the points are under 10000.
		if (!ToggleShowNextRewards.booleanValue)
		{
			//終了していないなら
			uDoorQuestRewardStatus nextR = NextReward ();
			if (nextR != null)
			{
				uDoorQuestRewardList nextRewardList = nextR.rewardList [0];
				ShowReward (nextR, NextRewardItemTex, null);
				Label_NextRewardName.text = AssetSupport.GetAssetNameAndNum ((masterDataManager.eAssetCategory)nextRewardList.assetCategoryId, nextRewardList.assetValue, nextRewardList.assetNum);
				// Shows the points still needed with group separators; for example, a border of
				// 5000 with 3200 points shows "1,800".
				Label_NextRewardPt.text = string.Format ("{0:#,0}", nextR.borderPoint - masterDataManager.Instance.DoorQuest.worldStatus.point);
			}
		}
		var movieData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find(x => x.worldMovieId == 10110);
		// The extra layout needs both IsExtra and a watched movie 10110; an extra quest whose
		// movie is not watched falls into the normal layout below.
		if (IsExtra() && movieData != null && movieData.watchedFlg)
		{
            RsSingleton<BattleManager>.Instance.errand_AtExtraStage = true;
			int doorPoint = masterDataManager.Instance.DoorQuest.worldStatus.point;
			// The displayed total is capped: 12000 points shows as "10,000".
			if (doorPoint >= 10000)
			{
				doorPoint = 10000;
			}
			Label_AllPt.text = string.Format ("{0:#,0}", doorPoint);

			Main_NormalQuestUI.SetActive (false);
			Main_ExtraQuestUI.SetActive (true);

			Main_NormalQuestAnimation.SetActive (false);
			Main_ExtraQuestAnimation.SetActive (true);

			Door_Normal.SetActive (false);
			Door_Extra.SetActive (true);

			toggleExtraDimensionGateBanner.SetBooleanValue (masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000);

			// Inside the extra layout, the sub-space variant uses logo 2 and background 3, and the
			// plain extra variant uses index 1 for both.
			if (IsSubSpace ())
			{
				Toggle_Logo.indexValue = 2;//extra&subspace
				Toggle_BG.indexValue = 3;//extra&subspace

				Toggle_ExtraQuestUI.booleanValue = true;

				// The sub-space variant shows loopNum + 1, while the plain extra variant below
				// shows loopNum as it is.
				Label_Extra_SubSpace_LoopNum.text = (masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum + 1).ToString ();

				// The step maximum comes from the needStepNum of the current door quest, and the
				// current step comes from the last step entry.
				float nowQuest = SubSpaceStepMax ();
				float nowStep = 0;
				if (masterDataManager.Instance.DoorQuestDataStepJson != null)
				{
					if (masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count > 0)
					{
						// Steps are read only when the last entry is not cleared; a cleared last
						// entry, an empty list or a null list leaves the bar at 0.
						if (masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList [(masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1)].is_clear == 0)
						{
							nowStep = masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList [(masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1)].step_num;
						}
					}
				}

				// For example, 3 steps of 8 gives a rate of 0.375 and a percent label of
				// floor(37.5) = 37.
				Bar_Extra_SubSpace_Step.ValueRate = nowStep / nowQuest;
				Bar_Extra_SubSpace_Step.ValueMax = nowQuest;
				Bar_Extra_SubSpace_Step.Value = nowStep;

				Label_Extra_SubSpace_Step_Percent.text = Mathf.FloorToInt (nowStep / nowQuest * 100).ToString ();

				// When stepJson was empty, DoorQuestDataStepJson is null here and counts as no
				// entries. The shown count is the number of entries
				// plus one.
				int subStep = (masterDataManager.Instance.DoorQuestDataStepJson != null ? masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count : 0) + 1;
				Label_Extra_SubSpace_Num.text = subStep.ToString ();
			} else
			{
				Toggle_Logo.indexValue = 1;//extra
				Toggle_BG.indexValue = 1;//extra

				Toggle_ExtraQuestUI.booleanValue = false;

				Label_Extra_LoopNum.text = masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum.ToString ();

				// The maximum comes from the needStepNum of the current quest in the quest world
				// list.
				float nowQuest = QuestStepMax ();
				float nowStep = 0;

						// The step count is looked up for the first quest of the second area; when
						// no entry matches, the bar stays at 0.
						StepJsonData nowStepJsonData = masterDataManager.Instance.ErrandRodoriQuest.worldStatus.StepJson.jsonDataList.Find(x => x.quest_id == masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[1].questList[0].worldQuestId);
				if (nowStepJsonData != null)
				{
					nowStep = nowStepJsonData.step_num;
				}

				Bar_Extra_Step.ValueRate = nowStep / nowQuest;
				Bar_Extra_Step.ValueMax = nowQuest;
				Bar_Extra_Step.Value = nowStep;

				Label_Extra_Step_Percent.text = Mathf.FloorToInt (nowStep / nowQuest * 100).ToString ();
			}
		} else
		{
            // Normal layout: the flag is cleared so BattleManager treats the coming quest as
            // outside the extra stage.
            RsSingleton<BattleManager>.Instance.errand_AtExtraStage = false;
            int doorPoint = masterDataManager.Instance.DoorQuest.worldStatus.point;
			if (doorPoint >= 10000)
			{
				doorPoint = 10000;
			}
			Label_AllPt.text = string.Format ("{0:#,0}", doorPoint);

			Main_NormalQuestUI.SetActive (true);
			Main_ExtraQuestUI.SetActive (false);

			Main_NormalQuestAnimation.SetActive (true);
			Main_ExtraQuestAnimation.SetActive (false);

			Door_Normal.SetActive (true);
			Door_Extra.SetActive (false);

			// The banner toggle uses the raw point total, not the capped value shown in
			// Label_AllPt.
			toggleNormalDimensionGateBanner.SetBooleanValue (masterDataManager.Instance.DoorQuest.worldStatus.point >= 10000);

			//進行度状態
			Label_NowFloorNum.text = currentFloor.ToString ();
			this.questMaxFloarCountLabel.text = "/" + masterDataManager.Instance.ErrandRodoriQuest.worldList [0].areaList [0].questList.Count; // 現在フロア/最大フロア
			//ストーリー背景

			if (!IsSubSpace ())
			{
				// The normal layout uses index 0 for logo and background, and the sub-space
				// variant uses index 2.
				Toggle_Logo.indexValue = 0;//normal
				Toggle_BG.indexValue = 0;//normal

				//明日の報酬
				ExtendRewardData nextResultReward = UISupporter.GetWorldQuestClearReward (currentQuestData.worldQuestId);
			} else
			{
				Toggle_Logo.indexValue = 2;//subspace
				Toggle_BG.indexValue = 2;//subspace
			}

			//現在振り分けのグットめっかり
			int progress = 0;
			// progress is read as a percentage: 45 gives a bar rate of 0.45 and the label "45".
			if (masterDataManager.Instance.ErrandRodoriQuest != null)
			{
				progress = masterDataManager.Instance.ErrandRodoriQuest.worldList [0].areaList [0].questList [(currentFloor - 1)].progress;
			}
			bar_zigen.ValueRate = ((float)progress / 100);
			Label_Zigen_Percent.text = progress.ToString ();

			if (IsSubSpace ())
			{
				//現在フロアの報酬獲得状態
				Toggle_QuestMenu.booleanValue = true;
				int nLoopCheck = 0;
				// Counts the cleared step entries; a null list counts as 0.
				if (masterDataManager.Instance.DoorQuestDataStepJson != null)
				foreach (uDoorQuestDataStepJsonDataList item in masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList)
				{
					if (item.is_clear == 1)
					{
						nLoopCheck++;
					}
				}
				// The loop label is cleared entries plus one, and the same count indexes the door
				// quest list below: 2 cleared shows "3" and reads questList[2].
				Label_Zigen_LoopNum.text = (nLoopCheck + 1).ToString ();
				Label_Zigen_TmpPoint.text = string.Format ("{0:#,0}", masterDataManager.Instance.DoorQuest.worldStatus.pointTmp) + "Pt";
				// The buffered sub-space points are also passed to BattleManager here.
				RsSingleton<BattleManager>.Instance.totalBafferDoorPoint = masterDataManager.Instance.DoorQuest.worldStatus.pointTmp;
				//現在振り分けのグットめっかり
				if (masterDataManager.Instance.DoorQuest != null)
				{
					progress = masterDataManager.Instance.DoorQuest.worldList [0].areaList [0].questList [nLoopCheck].progress;
				}
				bar_zigen_step.ValueRate = ((float)progress / 100);
				Label_Zigen_Step_Percent.text = progress.ToString ();
			}
			else
			{
				Toggle_QuestMenu.booleanValue = false;
			}
		}

		// When rare raid boss progress exists, the banner material loads asynchronously and is set
		// in the callback; otherwise the banner is hidden.
		if (masterDataManager.Instance.UserRaidbossList != null && masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData != null)
		{
			LogHelper.LogWarning ("masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId = " + masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId);
			RsSingleton<RsAssetManager>.Instance.LoadEventRaidBannerAsync (masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData.raidbossId, (Material x) => {
				Texture_RaidBanner.material = x;
			});
		} else
		{
			Texture_RaidBanner.gameObject.SetActive (false);
		}

		// The ending movie button is shown only after movie 10112 has been watched.
		if (IsWatchedFirstEd ()) {
			Object_MovieED.SetActive (true);
		} else {
			Object_MovieED.SetActive (false);
		}

		// Runs after the children have been shown or hidden, so the button table lays them out
		// again.
		Table_ButtonTable.Reposition ();
	}

	//階段宇表示
	private void SubFloorGameObject (int nowQuestListNo) {
		//表示確認
		if (masterDataManager.Instance.ErrandRodoriQuest.worldList.Count > 0 && masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList.Count > 0 && masterDataManager.Instance.ErrandRodoriQuest.worldList[0].areaList[0].questList.Count > 0)
		{
			// Runs only when the first world, its first area and that area's quest list are all
			// non-empty.
			List<uQuestListData> questList = masterDataManager.Instance.ErrandRodoriQuest.worldList [0].areaList [0].questList;
			// cnt makes floor numbers count from the first quest's id: if the first id is 101, cnt
			// is 100 and quest 105 shows as floor 5.
			int cnt = questList [0].worldQuestId - 1;
			// Slot t shows the quest at nowQuestListNo + t, and slots past the end of the list are
			// hidden.
			for (int t = 0; t < Label_SubFloorNum.Count; t++)
			{
				if (nowQuestListNo + t < questList.Count)
				{
					Object_SubFloor [t].SetActive (true);
					int floorNum = questList [nowQuestListNo + t].worldQuestId - cnt;
					//階段数
					Label_SubFloorNum [t].text = floorNum.ToString ();
				}
				else
				{		//階段ないやん
					Object_SubFloor [t].SetActive (false);
				}
			}
		}
	}

	//亜空間階段数
	private int SubSpaceStepMax () {
		int nextWorldBorder;
		int currentAreaFloor;
		int currentFloar;
		// Passing the currentWorldData and currentAreaData fields as out arguments replaces their
		// values with the door quest world and area.
		uQuestListData currentQuestData = APISupport.CurrentQuest (masterDataManager.Instance.DoorQuest.worldList, out currentWorldData, out currentAreaData, out nextWorldBorder, out currentAreaFloor, out currentFloar);
		return currentQuestData.needStepNum;
	}

	//階段数
	private int QuestStepMax () {
		int nextWorldBorder;
		int currentAreaFloor;
		int currentFloar;
		// Also overwrites the currentWorldData and currentAreaData fields, here with data from the
		// quest world list.
		uQuestListData currentQuestData = APISupport.CurrentQuest (masterDataManager.Instance.ErrandRodoriQuest.worldList, out currentWorldData, out currentAreaData, out nextWorldBorder, out currentAreaFloor, out currentFloar);
		return currentQuestData.needStepNum;
	}

	//次の報酬を求める
	private uDoorQuestRewardStatus NextReward () {
		// Reads the reward buffer that BattleManager keeps, not DoorQuestReward.
		uDoorQuestReward reward = RsSingleton<BattleManager>.Instance.doorQuestRewardBuffer;
        uDoorQuestRewardStatus nextReward = null;
        // Returns the first status in buffer order whose receiveFlg is 0, or null when every
        // status has been received.
        foreach (uDoorQuestRewardStatus item in reward.rewardStatus)
        {
            if (item.receiveFlg == 0)
            {
                nextReward = item;
                break;
            }
        }

        return nextReward;
	}

	//UITextureとスタンプUI
	private void ShowReward (uDoorQuestRewardStatus reward, UITexture tex2D, GameObject kakutoku) {
		// Only the first entry of the reward list is shown; the received stamp is set only when a
		// stamp object is passed, and SettingGameObject passes null.
		if (reward != null && reward.rewardList != null && reward.rewardList.Count > 0)
		{
			AssetSupport.LoadIconAsync (tex2D, (masterDataManager.eAssetCategory)reward.rewardList [0].assetCategoryId, reward.rewardList [0].assetValue, reward.rewardList [0].assetNum);
			if (kakutoku != null)
			{
							kakutoku.SetActive (reward.receiveFlg == 1);
			}
		}
	}
	protected override void OnShown()
	{
		base.OnShown();
		
		// The work runs as a coroutine so the dialogs below can be waited on frame by frame.
		RsUtil.StartCoroutineSafe(this, ShownCoroutine());
	}
	private IEnumerator ShownCoroutine()
	{
        // ボタンのエフェクトを表示
        Effect_Button.SetActive(true);
        Effect_Extra_Button.SetActive(true);

		#region コイン取得UIの有効化
		// The coin dialog is skipped in the extra stage, and the coroutine waits until it
		// finishes.
		if (isGetCoinEffect && IsExtra () == false) {
			yield return RsUtil.StartCoroutineSafe (this, CoinGetEffect ());
		}
		#endregion コイン取得UIの有効化

		// Played only in the first extra loop, when not coming from the top screen, and only until
		// GoExtraQuest sets alreadyPlayed.
		if (IsExtra () && masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum == 1 
				&& (!fromTop && !RsSingleton<BattleManager>.Instance.alreadyPlayed)) {
			extraStageEnterAnim.gameObject.SetActive (true);
		}

		// The barriers are lifted only after the coin dialog, so input stays blocked while it is
		// open.
		RsGUIManager.HideBarrier (false, UIBarrier.BarrierType.Forefront);
		RsGUIManager.HideBarrier (false, UIBarrier.BarrierType.InfrontCurrent);
	}

	//通常コイン取得表示
	private IEnumerator CoinGetEffect () {
			// The reward belongs to the quest id in worldStatus; when no reward is found, nothing
			// is shown.
			int clearId = masterDataManager.Instance.ErrandRodoriQuest.worldStatus.worldQuestId;
			ExtendRewardData reward = UISupporter.GetWorldStageClearReward (clearId);
			if (reward == null)
				yield break;

			// When that quest is the last one in the first area's list, a common reward dialog
			// replaces the coin animation and the coroutine ends when it closes.
			if (clearId == masterDataManager.Instance.ErrandRodoriQuest.worldList [0].areaList [0].questList [(masterDataManager.Instance.ErrandRodoriQuest.worldList [0].areaList [0].questList.Count - 1)].worldQuestId) {
				#region 代わりに報酬ダイアログを表示
				bool isDialogEnd = false;
				Action<int> action = (int x) => { isDialogEnd = true; };
				UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, action, null);
				dialog.DirectTitle = "30階到達報酬";
				LogHelper.LogWarning ("reward.AssetCategoryId " + reward.AssetCategoryId + "   reward.AssetValue = " + reward.AssetValue + "    reward.AssetNum = " + reward.AssetNum);
				dialog.SetAssetValues ((masterDataManager.eAssetCategory)reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
				// The dialog callback sets isDialogEnd, and this loop yields one frame at a time
				// until it does.
				while (!isDialogEnd)
				{
					yield return null;
				}
				#endregion 代わりに報酬ダイアログを表示
				yield break;
			}

		// The item image is loaded into the hidden tmpCoinTexture first, because Boot below takes
		// the texture from it.
		yield return RsSingleton<RsAssetManager>.Instance.LoadItemImageNoFlameAsync (reward.AssetValue, (Texture2D x) => {
			tmpCoinTexture.mainTexture = x;
			tmpCoinTexture.gameObject.SetActive (false);
		});

			string itemName = AssetSupport.GetAssetNameAndNum (reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
			string itemDescription = AssetSupport.GetAssetDescription (reward.AssetCategoryId, reward.AssetValue);

			bool isFinish = false;
			UIDialogAnimGetCoin coinDialog = RsGUIManager.ReqDialog<UIDialogAnimGetCoin>("UIDialogAnimGetCoin", true, null);
			coinDialog.Boot (itemName, tmpCoinTexture.mainTexture as Texture2D, string.Empty, itemDescription, () => {
				isFinish = true;
			});

			// Waits until the coin dialog's finish callback sets isFinish.
			while (!isFinish)
			{
				yield return null;
			}
	}

	//扉ポイントアイテム獲得表示
	private IEnumerator PointGetRewardEffect () {
		// GetPointReward also clears BattleManager's pending list, so each reward is taken once.
		List<uDoorQuestRewardStatus> RewardList = GetPointReward ();
		//ダイアログ表示
		if (RewardList.Count > 0)
		{
			// Reward data is fetched again before the dialogs open.
			List<APIRequestBase> reqBaseList = new List<APIRequestBase>();
			reqBaseList.Add(new APIRequestDoorQuestReward());
			yield return APIAgent.Instance.Access<uDoorQuestReward>(reqBaseList,
				x =>
				{
					masterDataManager.Instance.DoorQuestReward.DumpLog();
				},
				e =>
				{
				});
			bool isDialogEnd = false;
			
			
			// One dialog per reward with a non-empty list, each waited on before the next opens;
			// entries with no list are skipped.
			foreach (uDoorQuestRewardStatus data in RewardList)
			{
				if (data.rewardList != null && data.rewardList.Count > 0)
				{
					isDialogEnd = false;
					Action<int> action = (int x) => { isDialogEnd = true; };
					UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward> ("UIDialogCommonReward", true, action);
					// The title is built from the reward's border point.
					dialog.DirectTitle = "オープスPt" + data.borderPoint + "\n到達報酬";
					LogHelper.LogWarning ("@@@@@@@@@@@@@ rewardList [i].rewardList [0].assetCategoryId = " + data.rewardList [0].assetCategoryId + "   rewardList [i].rewardList [0].assetValue = " + data.rewardList [0].assetValue + "    rewardList [i].rewardList [0].assetNum = " + data.rewardList [0].assetNum);
					dialog.SetAssetValues ((masterDataManager.eAssetCategory)data.rewardList [0].assetCategoryId, data.rewardList [0].assetValue, data.rewardList [0].assetNum);
					while (!isDialogEnd)
					{
						yield return null;
					}
				}
			}
		}
	}
	//往路状態の取得
	private List<uDoorQuestRewardStatus> GetPointReward () {
		// Copies the pending rewards into a new list, so clearing the BattleManager list below
		// does not empty the returned one.
		List<uDoorQuestRewardStatus> RewardList = new List<uDoorQuestRewardStatus> ();
		if (RsSingleton<BattleManager>.Instance.doorGettingReward != null && RsSingleton<BattleManager>.Instance.doorGettingReward.Count > 0)
		{
			foreach (uDoorQuestRewardStatus item in RsSingleton<BattleManager>.Instance.doorGettingReward)
			{
				RewardList.Add (item);
			}
		}
		RsSingleton<BattleManager>.Instance.doorGettingReward.Clear ();
		return RewardList;
	}

	public void OnClick_Quest () {
		// Both buttons are disabled at once against repeated taps, and each path that does not
		// start a quest enables them again.
		UISupporter.SetEnableButtonTween (questButtonNormal, false);
		UISupporter.SetEnableButtonTween (questButtonExtra, false);

		if (eventExecEnd) {
			UISupporter.SetEnableButtonTween (questButtonNormal, true);
			UISupporter.SetEnableButtonTween (questButtonExtra, true);

			// The OK callback leaves for the top screen once; isEndMovie blocks further requests.
			UIDialogMsg.ShowDialog (string.Empty, "イベント期間が終了しています。", UIDialog.CommandType.OK, (int num) => {
				if (!isEndMovie)
				{
					isEndMovie = true;
					RsGUIManager.ReqScreen ("ErrandRodori/UIScreenErrandRodoriTop", true);
				}
			});
			return;
		}

		// Set before any quest starts, so a timeout during the event sends the player to the top
		// screen.
		UISupporter.EventEndTimeOutCallback = new Action<int> (EventTimeOutEndCallback);

		// Outside sub-space the AP cost comes from currentQuestData; in sub-space it comes from
		// the door quest that GetCurrentDoorQuest picks.
		if (IsSubSpace () == false) {
			//スタミナ処理
			int needAP = currentQuestData.needAp;
			// The check allows equal values: 10 AP against a cost of 10 starts the quest.
			if (masterDataManager.Instance.UserStatus.playerInfo.Ap >= needAP) {
								//バリア貼る
								RsGUIManager.ShowBarrier (false, UIBarrier.BarrierType.Forefront);
								if (IsExtra () == false) {
										GoQuest ();
								} else {
										GoExtraQuest ();
								}
			} else {
				UISupporter.SetEnableButtonTween (questButtonNormal, true);
				UISupporter.SetEnableButtonTween (questButtonExtra, true);
				NotStaminaPopup ();
			}
		} else {
			//進捗情報から亜空間を引く
			uQuestListData doorQuest = GetCurrentDoorQuest();
			// GetCurrentDoorQuest returns the result of List.Find, which is null when no quest id
			// matches.
			int needAP = doorQuest.needAp;
			if (masterDataManager.Instance.UserStatus.playerInfo.Ap >= needAP) {
				GoDoorQuest (doorQuest);
			} else {
				UISupporter.SetEnableButtonTween (questButtonNormal, true);
				UISupporter.SetEnableButtonTween (questButtonExtra, true);
				NotStaminaPopup ();
			}
		}
	}

	private uQuestListData GetCurrentDoorQuest()
	{
		// An uncleared last entry returns the same quest, a cleared one returns quest_id + 1, and
		// a null or empty list returns the loop's first quest id.
		if (masterDataManager.Instance.DoorQuestDataStepJson != null)
		{
			if (masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count > 0)
			{

				uDoorQuestDataStepJsonDataList lastData = masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList[masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count - 1];

				if (lastData.is_clear == 0)
				{
					return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == lastData.quest_id);
				}
				else
				{
					return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == lastData.quest_id + 1);
				}
			}
		}

		return masterDataManager.Instance.DoorQuest.worldList[0].areaList[0].questList.Find(x => x.worldQuestId == masterDataManager.Instance.DoorQuestLoopQuestId.firstQuestId);
	}

	private void NotStaminaPopup()
	{
        UIDialogStatusRecovery statusDialog = RsGUIManager.ReqDialog<UIDialogStatusRecovery>("QuestUI/UIDialogStatusRecovery", true);
        // After AP is recovered, the dialog callback runs OnClick_Quest again, which repeats the
        // event-end and AP checks.
        statusDialog.BootQuestTop(UIDialogStatusRecovery.RECOVERY_STATUS_TYPE.AP, masterDataManager.Instance.UserStatus.playerInfo, true, null, () => { this.OnClick_Quest(); });
	}

	private void GoExtraQuest () {
		// The extra quest is the first quest of the second area of the first world; these locals
		// hide the fields of the same names.
		uWorldListData currentWorldData = masterDataManager.Instance.ErrandRodoriQuest.worldList [0];
		uAreaListData currentAreaData = currentWorldData.areaList [1];
		uQuestListData currentQuestData = currentAreaData.questList [0];

		int worldQuestId = currentQuestData.worldQuestId;
		int cmpWorldQuestId = 0;
		int worldAreaId = currentAreaData.worldAreaId;
		int worldId = currentAreaData.worldId;

		// questWork is filled in the same order as in GoQuest, and StartQuest runs last so it can
		// read the selection.
		UIQuest.InitQuestWork (worldAreaId, 0, worldQuestId, currentQuestData.progress);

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
		// Marks the first extra loop as played, so ShownCoroutine does not play the entry
		// animation again.
		if (masterDataManager.Instance.ErrandRodoriQuest.worldStatus.loopNum == 1)
		{
			RsSingleton<BattleManager>.Instance.alreadyPlayed = true;
		}
		RsSingleton<BattleManager>.Instance.StartQuest (BattleManager.QUEST_TYPE.ERRAND);
	}

	private void GoQuest () {
		// Uses the fields set by Init's callback; if SubSpaceStepMax or QuestStepMax ran in
		// between, currentWorldData and currentAreaData hold what they wrote.
		int worldQuestId = currentQuestData.worldQuestId;
		int cmpWorldQuestId = 0;
		int worldAreaId = currentAreaData.worldAreaId;
		int worldId = currentAreaData.worldId;
		UIQuest.InitQuestWork (worldAreaId, 0, worldQuestId, currentQuestData.progress);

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
		RsSingleton<BattleManager>.Instance.StartQuest (BattleManager.QUEST_TYPE.ERRAND);
	}

	/// <summary>
	/// Area and world come from the first area of the door quest world list, not from the quest
	/// itself.
	/// </summary>
	private void GoDoorQuest (uQuestListData doorQuest) {
		int worldQuestId = doorQuest.worldQuestId;
		int cmpWorldQuestId = 0;
		int worldAreaId = masterDataManager.Instance.DoorQuest.worldList [0].areaList [0].worldAreaId;
		int worldId = masterDataManager.Instance.DoorQuest.worldList [0].areaList [0].worldId;

		UIQuest.InitQuestWork (worldAreaId, 0, worldQuestId, doorQuest.progress);

		masterDataManager.questWork.SelectQuestId = doorQuest.worldQuestId;
		masterDataManager.questWork.SelectMissionProgress = doorQuest.progress;
		masterDataManager.questWork.SelectAreaData = masterDataManager.Instance.DoorQuest.worldList [0].areaList [0];
		masterDataManager.questWork.SelectWorldId = masterDataManager.Instance.DoorQuest.worldList [0].worldId;
		masterDataManager.questWork.SelectAreaId = masterDataManager.Instance.DoorQuest.worldList [0].areaList [0].worldAreaId;
		// The door quest has no area name; its display name gets the attempt number added below.
		masterDataManager.questWork.SelectAreaName = string.Empty;
		// The quest name adds the attempt number, which is the step entry count plus one. A
		// null DoorQuestDataStepJson counts as no entries.
		masterDataManager.questWork.SelectQuestName = doorQuest.name + ((masterDataManager.Instance.DoorQuestDataStepJson != null ? masterDataManager.Instance.DoorQuestDataStepJson.jsonDataList.Count : 0) + 1) + "回目";
		masterDataManager.questWork.SelectQuestBaseBG = doorQuest.displayData6;
		masterDataManager.questWork.SelectQuest3DBG = doorQuest.displayData7;
		masterDataManager.questWork.SelectQuest2DBG = doorQuest.displayData8;
		// The UI point starts at the buffered sub-space points, and the buffer restarts at 0 for
		// this run.
		masterDataManager.questWork.DoorPointTmpUIPoint = masterDataManager.Instance.DoorQuest.worldStatus.pointTmp;
		masterDataManager.questWork.DoorPointTmpBuffer = 0;
		masterDataManager.questWork.SelectStoryMissionProgress = 0;

		// The door quest id is written to local save data and saved before the battle starts.
		RsSingleton<SaveDataManager>.Instance.localSaveData.DoorQuestID = masterDataManager.questWork.SelectQuestId;
		RsSingleton<SaveDataManager>.Instance.Save();
		RsSingleton<BattleManager>.Instance.StartQuest (BattleManager.QUEST_TYPE.DOOR);
	}

	private void EventTimeOutEndCallback (int num) {
		RsGUIManager.ReqScreen ("ErrandRodori/UIScreenErrandRodoriTop", true);
	}

	private void PlayOpEndCallback () {
		UIDialogNotice request = RsGUIManager.ReqDialog<UIDialogNotice> ("UIDialogNotice", true);
		// Shows a movie notice with id 60002, and its callback goes to the top screen.
		request.Boot (UIDialogNotice.TYPE.MOVIE, 60002, PlayOpEndCallbackNotice);
	}
	private void PlayOpEndCallbackNotice () {
		RsGUIManager.ReqScreen ("ErrandRodori/UIScreenErrandRodoriTop", true);
	}

	public void OnClick_EventTop () {
		// The connecting indicator is shown before the screen request, then the effects are turned
		// off.
		APIAgent.Instance.ShowConnectingIndicator (0);
		RsGUIManager.ReqScreen ("ErrandRodori/UIScreenErrandRodoriTop", true);
		EffectOff ();
	}

	public void OnClick_EventMenu () {
		DragDrawer.Opened = true;
	}

	public void OnCompleteDrag () {
		// Each completed drag flips the toggle, switching it between its two states.
		Toggle_DragDrawer.booleanValue = !Toggle_DragDrawer.booleanValue;
	}

	public void OnClick_CloseEventMenu () {
		DragDrawer.Opened = false;
	}

	public void OnClick_RaidBanner () {
		UIDialogWebView.ShowDialog ("ヘルプ","simpleView/Index?page=RareRaidbossTop&isWebViewLaunch=1",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public void OnClick_HowToPlay_Normal () {
		UIDialogWebView.ShowDialog ("遊び方","simpleView/Index?page=RodriErrandInfo&worldCategory=rodori&isWebViewLaunch=1",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public void OnClick_HowToPlay_Extra () {
		UIDialogWebView.ShowDialog ("エクストラステージとは","simpleView/Index?page=RodriErrandExtra&worldCategory=rodori&isWebViewLaunch=1",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
	public void OnClick_HowToPlay_Door () {
		UIDialogWebView.ShowDialog ("亜空間とは","simpleView/Index?page=RodriErrandInfo&worldCategory=rodori&isWebViewLaunch=1&id=subspaceDetail",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public void OnClick_WhatsAlloyMine () {
		UIDialogWebView.ShowDialog ("ヘルプ","simpleView/Index?page=RodriErrandExtra&worldCategory=rodori&isWebViewLaunch=1&id=alloyMineDetail",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public void OnClick_Rewards () {
		UIDialogWebView.ShowDialog ("報酬","simpleView/Index?page=RodriErrandReward&worldCategory=rodori&isWebViewLaunch=1",UIDialog.CommandType.OK,null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}

	public void OnClick_SubSpaceHistry () {
		UIDialogErrandRodoriSubSpaceHistory dialog = RsGUIManager.ReqDialog<UIDialogErrandRodoriSubSpaceHistory>("ErrandRodori/UIDialogErrandRodoriSubSpaceHistory");
		dialog.Boot();
	}

	public void OnClick_OpMovie () {
		EffectOff ();
		UIPanel uiPanel;
		// This screen's panel is faded to alpha 0 so it does not show during the movie; the movie
		// then returns to the top screen, not this one.
		uiPanel = base.gameObject.GetComponent<UIPanel> ();
		if (uiPanel != null) {
						uiPanel.alpha = 0;
				}

		// opMovieId comes from the movie master row chosen in Init, or from the fallback id.
		RsSingleton<UISupporter>.Instance.PlayOp (new List<int> { opMovieId }, "ErrandRodori/UIScreenErrandRodoriTop", null);
	}
	public void OnClick_EdMovie () {
		EffectOff ();
		UIPanel uiPanel;
		uiPanel = base.gameObject.GetComponent<UIPanel> ();
		if (uiPanel != null) {
			uiPanel.alpha = 0;
		}

		RsSingleton<UISupporter>.Instance.PlayOp (new List<int> { edMovieId }, "ErrandRodori/UIScreenErrandRodoriTop", null);
	}

	public void OnClick_ShowReward () {
		RsGUIManager.ReqDialog ("ErrandRodori/UIDialogErrandRodoriRewardList", true);
	}

	private void OnFinishEventExec()
	{
		// Only moves from false to true; Init resets the flag.
		if (!eventExecEnd)
		{
			eventExecEnd = true;
		}
	}

	private void EffectOff()
	{
		// Turns off the torch and button effects of both layouts before leaving the screen or
		// playing a movie.
		Fire_Torch.SetActive (false);
		Fire_Torch_Extra.SetActive (false);
		Effect_Button.SetActive (false);
		Effect_Extra_Button.SetActive (false);
	}

	private void OnClick_HomeButton () {
		APIAgent.Instance.ShowConnectingIndicator (0);
		UISupporter.ReqScreenMyPage ();
		EffectOff ();
	}

	public void PlayCoinEffect(bool isPlayEffect)
	{
		// The value is read in ShownCoroutine, so it must be set before the screen is shown.
		isGetCoinEffect = isPlayEffect;
	}

	public void PlayPointRewardEffect(bool isPlayEffect)
	{
		isGetPointRewardEffect = isPlayEffect;
	}

	 //extra/normalの判定にはErrandRodoriLoopFirstQuestIdを使用

	#region Extra / SubSpaceの状態確認
	private bool IsExtra () {
		// The debug flag comes first; otherwise the stage is extra when the current quest id
		// equals the loop's first quest id, which needs currentQuestData from Init.
		if (debug_Extra)
			return true;

		return masterDataManager.Instance.ErrandRodoriLoopFirstQuestId.firstQuestId == currentQuestData.worldQuestId;
	}

	private bool IsSubSpace () {
		if (debug_SubSpace)
			return true;
		// Sub-space counts as open when the door quest world status has openFlg equal to 1; any
		// other value counts as closed.
		if (masterDataManager.Instance.DoorQuest.worldStatus.openFlg == 1)
			return true;
		return false;
	}

	private bool IsWatchedFirstEd () {
		// A missing movie entry counts as not watched.
		var uData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find (x => x.worldMovieId == 10112);
		if (uData != null) {
			if (uData.watchedFlg == true) {
				return true;
			}
		}
		return false;
	}
	#endregion Extra / SubSpaceの状態確認
}
