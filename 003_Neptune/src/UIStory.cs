/*
 * Static helpers for the story feature: they look up NPC, stage, mission, movie, reward and BGM
 * rows in the master data lists by id, and they route the start of a story mission either to one
 * of several timeline screen modes or to a battle. StartMission decides whether a server call is
 * needed. OnSuccessStartMission then picks a branch from the response, usually fading the camera
 * out, replacing the current screen with the timeline screen and booting it through the ReqScreen
 * callback. Several lookups return 0, null or false when no row matches. State shared with the
 * rest of the game goes through masterDataManager.questWork, and the static prev* fields hold the
 * last back-number selection.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class UIStory
{
    /// <summary>
    /// Duration passed to every CameraFadeBlackOut call in this class before the timeline screen
    /// replaces the current one.
    /// </summary>
    public static readonly float FADE_OUT_TIME = 0.8f;
    public static readonly int MAX_CHAPTER = 10;

    /// <summary>
    /// [DDF-8384]
    /// クエスト画面から選択している本の情報を保持しておくための変数
    /// </summary>
    public enum BACKNUMBER_BOOT
    {
        NPC,
        QUEST,
    }

    public enum QUEST_CLEAR_TYPE
    {
        NONE,
        WITHDRAWAL,
        SWEEP,
        SUBJUGATION,
        QUEST_CLEAR,
    }

    // 直近で選択していたBACK_NUMBERの本
    public static BACKNUMBER_BOOT prevBootType;
    // 直近で選択していたBACK_NUMBERのエリアID
    public static int prevAreaId;
    // 直近で選択していたBACK_NUMBERのステージID
    public static int prevStageId;

    // ------------------------------------------------------------------- //
    /// <summary>
    /// ストーリーリソースのディレクトリ名（Npc名が当てられたもの）
    /// </summary>
    /// <param name="npcId"></param>
    /// <returns></returns>
    public static string GetAssetSymbol(int npcId)
    {
        // Linear search of the NPC list. It returns null both when no row has this id and when the
        // row's symbol is null, so callers that build asset keys from it get null in either case.
        var data = masterDataManager.Instance.MasterStoryLocalNpcListList.Find(
            x => x.StoryLocalNpcListId == npcId
        );
        if (data == null) return null;
        return data.AssetSymbol;
    }

    /// <summary>
    /// Same lookup as GetAssetSymbol, but it returns the whole row, or null when the id is unknown.
    /// </summary>
    public static StoryLocalNpcListData GetLocalNpcData(int npcId)
    {
        return masterDataManager.Instance.MasterStoryLocalNpcListList.Find(
            x => x.StoryLocalNpcListId == npcId
        );
    }

    // ------------------------------------------------------------------- //
    public static int GetStagePriority(int stageId)
    {
        // Returns the stage's ordering value within its area, or 0 when the stage is not in the
        // master; GetPrevStoryQuestStageData treats priority 1 or lower as having no earlier
        // stage.
        var data = masterDataManager.Instance.MasterStoryQuestStageList.Find(
            x => x.StoryQuestStageId == stageId
        );
        if (data != null)
        {
            return data.Priority;
        }

        return 0;
    }

    public static int GetMaxMissionPriority(int missionId)
    {
        // Takes the highest Priority among all missions that share this mission's stage:
        // priorities 1, 2 and 3 give 3. Because the running maximum starts at 0, a stage whose
        // priorities are all zero or negative yields 0.
        var inMission = masterDataManager.Instance.MasterStoryQuestMissionList.Find(
            x => x.StoryQuestMissionId == missionId
        );
        var missionList = masterDataManager.Instance.MasterStoryQuestMissionList.FindAll(
            x => x.StoryQuestStageId == inMission.StoryQuestStageId
        );

        var priority = 0;
        foreach (var mission in missionList)
        {
            if (priority < mission.Priority)
            {
                priority = mission.Priority;
            }
        }

        return priority;
    }
    
    // 最終ミッションかどうかを調べる
    public static bool IsLastMissionForStage(int missionId)
    {
		// Compares mission ids, not priorities, so the mission with the largest
		// StoryQuestMissionId in its stage counts as the last one. If a stage has missions 101,
		// 102 and 103, id 103 returns true and 102 returns false.
		var inMission = masterDataManager.Instance.MasterStoryQuestMissionList.Find(
            x => x.StoryQuestMissionId == missionId
        );
        var missionList = masterDataManager.Instance.MasterStoryQuestMissionList.FindAll(
            x => x.StoryQuestStageId == inMission.StoryQuestStageId
        );

        var max_missionId = 0;
        foreach (var mission in missionList)
        {
            if (max_missionId < mission.StoryQuestMissionId)
            {
                max_missionId = mission.StoryQuestMissionId;
            }
        }

        return (missionId >= max_missionId);
    }

    public static int GetStageId(int missionId)
    {
        // Returns 0 for an unknown mission, and OnSuccessStartMission then passes that 0 on to
        // GetAreaId.
        var data = masterDataManager.Instance.MasterStoryQuestMissionList.Find(
            x => x.StoryQuestMissionId == missionId
        );
        if (data != null)
        {
            return data.StoryQuestStageId;
        }

        return 0;
    }

    public static int GetMissionPriority(int missionId)
    {
        var data = masterDataManager.Instance.MasterStoryQuestMissionList.Find(
            x => x.StoryQuestMissionId == missionId
        );

        if (data != null)
        {
            return data.Priority;
        }

        return 0;
    }

    public static bool IsMissionOnlyMovie(int missionId)
    {
        // A ClearTextType of 0 marks a mission made only of movies. StartMission uses this to skip
        // the server call, and the select view uses it to decide which cleared missions can be
        // replayed. An unknown mission returns false.
        var inMission = masterDataManager.Instance.MasterStoryQuestMissionList.Find(
            x => x.StoryQuestMissionId == missionId
        );

        if (inMission != null)
        {
            return (inMission.ClearTextType == 0);
        }

        return false;
    }

    public static int GetAreaId(int stageId)
    {
        var data = masterDataManager.Instance.MasterStoryQuestStageList.Find(
            x => x.StoryQuestStageId == stageId
        );

        // An unknown stage gives area 0.
        return (data != null) ? data.StoryQuestAreaId : 0;
    }

    public static StoryQuestStageData GetPrevStoryQuestStageData(int areaId, int stagePriority)
    {
        // Finds the stage one step before stagePriority in the same area: areaId 5 with
        // stagePriority 3 returns the area-5 stage whose Priority is 2. Priority 1 or lower
        // returns null without searching, and a gap in the priorities also yields null.
        if (stagePriority <= 1) return null;

        var questStageList = masterDataManager.Instance.MasterStoryQuestStageList;
        var data = questStageList.Find(
            x => x.StoryQuestAreaId == areaId && x.Priority == stagePriority - 1
        );

        return data;
    }

    public static List<int> ConvertPlayList(List<int> storyQuestMovieIdList)
    {
        // Maps each movie id to its StoryId in input order and keeps duplicates, so the play list
        // lines up one-to-one with the movie ids.
        List<int> playList = new List<int>();
        foreach (var storyQuestMovieId in storyQuestMovieIdList)
        {
            var storyId = masterDataManager.Instance.GetStoryQuestMovieData(storyQuestMovieId).StoryId;
            playList.Add(storyId);
        }

        return playList;
    }

    // ------------------------------------------------------------------- //
    // 報酬入手のイベントを通知する Webページ
    public static void OnClick_RewardWebView(int stageId)
    {
        var stageMaster = masterDataManager.Instance.GetStoryQuestStageData(stageId);
        
        UIDialogWebView.ShowDialog(
            "お知らせ",
            string.Format("help/HelpView/?helpId=4&isWebViewLaunch=1"),
            UIDialog.CommandType.OK,
            null,
            UIDialogWebView.ePartsType.BGBLUEBTNCLOSE
        );
    }

    // ストーリーを抜けて必ず絆レベル上げられるNpcストーリー再生への導線
    public static void GotoNpcOpMovie(int npcId, int stageId)
    {
        // Collects the StoryId of every movie row for the stage, in master-list order; these
        // become the play list for the NPC timeline.
        var movieListMaster = masterDataManager.Instance.MasterStoryQuestMovieList.FindAll(
            x => x.StoryQuestStageId == stageId // クエストIDが指定したものもの
        );
        if (movieListMaster == null)
        {
            // 不正な可能性がある
            LogHelper.LogError("no exist stageId = " + stageId + " at story_quest_movie_m");
        }
        // プレイリスト作成
        List<int> playList = new List<int>();
        foreach (var movieMaster in movieListMaster)
        {
            playList.Add((int)movieMaster.StoryId);
        }

        // The screen swap runs inside the callback handed to the fade. The old screen is removed
        // there, and the new timeline screen is booted in NPC mode through the ReqScreen callback,
        // which receives the created screen.
        RsGUIManager.CameraFadeBlackOut(FADE_OUT_TIME,
            () =>
        {
            RsGUIManager.RemoveScreen();
            System.Action<UIScreenStoryEzTimeline> callback = (screen) =>
            {
                screen.BootAsNpc(playList, npcId, stageId);
            };
            RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>("Story/UIScreenStoryEzTimeline", true, false, false, callback);
        }
        );
    }
    // ------------------------------------------------------------------- //
    // ヘルプボタンを押された
    public static void OnClick_Help()
    {
		UIDialogWebView.ShowDialog(
		        "ヘルプ",
				string.Format("help/HelpView/?helpId=1&isWebViewLaunch=1&id=section10"),
		        UIDialog.CommandType.OK,
		        null,
				UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
    }

    // ミッション開始要求
    public static void StartMission(int missionId, bool isBackNumber = false, bool fromQuest = false)
    {
        Debug.LogWarning("@@@@ OK1");
        // 遊ばないとプレイリストが見れない処理を考慮
        // 遊んでいないムービーだけの場合プレイせすいきたい処理
        if (!isBackNumber && IsMissionOnlyMovie(missionId))
        {
            // 「プレイリスト」（書庫の本を選択後）
            Debug.LogWarning("@@@@ OK2 : missionId = " + missionId);

            // 本来はstoryQuestMissionStartのresponseをAPI通信することで取れるが、
            // オフライン状態だと取れないのでこうする
            OnSuccessStartMission(missionId, null, isBackNumber, fromQuest);
            // Movie-only missions outside back-number mode are handled with a null response, which
            // sends OnSuccessStartMission down the branch that builds its play list from the
            // master, and no request is sent.
            return;
        }

        // All other missions batch the mission-start request with the two raid boss requests into
        // one hidden API call.
        var requestAPIList = new List<APIRequestBase>();
	    APIRequestStoryMissionStart apiStoryMissionStart = new APIRequestStoryMissionStart();
	    apiStoryMissionStart.missionId = missionId;
	    requestAPIList.Add(apiStoryMissionStart);
	    requestAPIList.Add(new APIRequestRaidbossOccurrence());
	    requestAPIList.Add(new APIRequestRaidbossList());
        // On success the typed mission-start response goes to OnSuccessStartMission. The error
        // callback is empty, so a failed call leaves the current screen as it is.
        APIAgent.Instance.AccessHidden<uStoryQuestMissionStart>(requestAPIList
            ,(response) =>
        {
                // ミッション開始API
                OnSuccessStartMission(missionId, response, isBackNumber, fromQuest);
        }
        , (err) => { }
        );
    }

    /// <summary>
    /// Branches are tested in order. A null response plays the master movie list as a story or an
    /// epilogue. A storyQuestMovieIdList boots the story timeline. A prologue or epilogue list
    /// boots back-number mode. Anything else starts the story battle. A response carrying both a
    /// movie id list and a prologue therefore takes the story path.
    /// </summary>
    private static void OnSuccessStartMission(
        int missionId,
        uStoryQuestMissionStart response,
        bool isBackNumber,
        bool fromQuest
    )
    {
        // Stage and area come from the master rather than the response, so both are 0 when the
        // mission id is unknown.
        var stageId = GetStageId(missionId);
        var areaId = GetAreaId(stageId);
        // オフラインやフリーズとかでResponse取れなかった場合を想定
        if (response == null)
        {
            var movieIdList = GetMovieList(missionId);
            var playList = UIStory.ConvertPlayList(movieIdList);

            // When fromQuest is set, the movie is shown without this method's fade; other callers
            // fade out first and then swap screens.
            if (fromQuest)
            {
                ShowStoryMissionMovie(playList, missionId, stageId, areaId);
            }
            else
            {
                RsGUIManager.CameraFadeBlackOut(FADE_OUT_TIME,
                    () =>
                    {
                        ShowStoryMissionMovie(playList, missionId, stageId, areaId);
                    }
                );
            }
        }
        else if (response.storyQuestMovieIdList != null)
        {
            // 「プレイリスト」（書庫の本を選択後）
            RsGUIManager.CameraFadeBlackOut(FADE_OUT_TIME,
                () =>
                {
                    RsGUIManager.RemoveScreen();
                    System.Action<UIScreenStoryEzTimeline> callback = (screen) =>
                    {
					// The response list is converted when the screen callback runs, not when the
					// fade starts.
					var movieIdList = response.storyQuestMovieIdList;
					var playList = UIStory.ConvertPlayList(movieIdList);
                        screen.BootAsStory(playList, missionId, stageId, areaId);
                    };
                    RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>("Story/UIScreenStoryEzTimeline", true, false, false, callback);
                    
                    // [DDF-6130 エフェクトを再生してからバトルへ]
                    masterDataManager.questWork.IsGoStory = false;
                }
            );
        }
        else if (response.prologueMovie != null || response.epilogueMovie != null)
        {
            // 「プレイリスト」（書庫の本を選択後）
            RsGUIManager.CameraFadeBlackOut(FADE_OUT_TIME,
                () =>
            {
                RsGUIManager.RemoveScreen();
                // A non-empty prologue takes precedence. An empty or null prologue falls back to
                // the epilogue list even if that one is null, and the check below catches that
                // case.
                List<int> movieIdList =
                (response.prologueMovie != null && response.prologueMovie.Count > 0) ?
                response.prologueMovie : response.epilogueMovie;
                // Logs and falls back to an empty list, so the conversion below never sees null.
                if (movieIdList == null || movieIdList.Count <= 0)
                {
                    LogHelper.LogError("no exist storyQuestMovieIdList : missionId = " + missionId);
                    movieIdList = new List<int>();
                }

                var playList = UIStory.ConvertPlayList(movieIdList);
                System.Action<UIScreenStoryEzTimeline> callback = (screen) =>
                {
                    // Back-number mode receives only area and stage, no mission id.
                    screen.BootAsBackNumber(playList, areaId, stageId);
                };
                RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>("Story/UIScreenStoryEzTimeline", true, false, false, callback);
                
                // [DDF-6130 エフェクトを再生してからバトルへ]
                masterDataManager.questWork.IsGoStory = false;
            }
            );
        }
        else
        {
            // No movie data came back, so the selection is written to questWork before StartQuest
            // reads it. The mission id goes into both SelectMissionId and SelectStoryMissionId,
            // and progress is a snapshot taken from the story top data at this moment.
            masterDataManager.questWork.SelectStageId = stageId;
            masterDataManager.questWork.SelectAreaId = areaId;
            masterDataManager.questWork.SelectMissionId = missionId;
            masterDataManager.questWork.SelectStoryMissionId = missionId;
            masterDataManager.questWork.SelectStoryMissionProgress = masterDataManager.Instance.StoryQuestTop.userStoryQuest.progress;
            RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE.STORY);
        }
    }

    /// <summary>
    /// Boots the timeline in story mode for any mission before the stage's last one, and in
    /// epilogue mode with the stage clear reward for the last one, as IsLastMissionForStage
    /// decides.
    /// </summary>
    private static void ShowStoryMissionMovie(List<int> playList, int missionId, int stageId, int areaId)
    {
        // 「プレイリスト」（書庫の本を選択後）
        RsGUIManager.RemoveScreen();
        System.Action<UIScreenStoryEzTimeline> callback = (screen) =>
        {
            // 途中再生か判別する
            if(!IsLastMissionForStage( missionId ) )
            {
                //プロローグ以外は無し
                screen.BootAsStory(playList, missionId, stageId, areaId);
            }
            else
            {
                //エピローグ
                var masterdata = masterDataManager.Instance.MasterStoryQuestStageClearRewardList.Find(
                x => x.StoryQuestStageId == stageId // ステージIDが一致
                );
                // 不正な可能性を考えてダミー設定
                masterDataManager.eAssetCategory assetCategoryId = masterDataManager.eAssetCategory.ITEM;
                var assetValueId = 3; // ブロンズチケット
                var assetNum = 111;
                // When the reward row exists, all three defaults are replaced together; otherwise
                // the epilogue still boots with the defaults above and a warning is logged.
                if(masterdata != null)
                {
                    assetCategoryId = (masterDataManager.eAssetCategory)masterdata.AssetCategoryId;
                    assetValueId = masterdata.AssetValue;
                    assetNum = masterdata.AssetNum;
                }
                else
                {
                    // 報酬がなかった場合のエラーログ
                    Debug.LogWarning("@@@ illigal no master @ story_quest_stage_clear_reward_m : stageId = " + stageId );
                }

                screen.BootAsEpilogue(
                    playList, areaId, stageId,
                    assetCategoryId, assetValueId, assetNum, missionId);
            }
        };
        // IsGoStory is cleared in the same call, right after the screen request, on every path
        // through this method.
        RsGUIManager.ReqScreen<UIScreenStoryEzTimeline>("Story/UIScreenStoryEzTimeline", true, false, false, callback);
        
        // [DDF-6130 エフェクトを再生してからバトルへ]
        masterDataManager.questWork.IsGoStory = false;
    }

    public static void OnClick_LegendCard(int npcId)
    {
        // Opens the help image dialog with a single key built from the NPC's asset symbol; if that
        // lookup returns null, string concatenation yields just the prefix.
        UIDialogHelpImage dialogHelp = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null);
        // とりあえず絆LVMAX報酬用画像で決め打ち
        List<string> imageKey = new List<string>();

        string key = "Story_Reward_Image_" + GetAssetSymbol(npcId);
        imageKey.Add(key);
        dialogHelp.Boot(
            null, //現状はタイトル非表示仕様だから無視する
            imageKey,
            UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
    }

    public static void SetupBGM(int missionId)
    {
        // ミッションIDからローカルデータを引いてくる
        var data = masterDataManager.Instance.MasterStoryLocalBgmList.Find(
            x => x.MissionId == missionId
            );

        if (data != null)
        {
			SoundManager.BgmCrossFadeByName(data.Name, 1.0f, true, 1.0f);
        }
    }

    public static bool IsLegendCard(int areaId, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum)
    {
         // The NPC row is found by matching areaId against StoryLocalNpcListId. The result is true
         // only for a CARD asset whose value equals that row's LegendCardId; assetNum is not
         // examined, and an unknown id returns false.
         var data = masterDataManager.Instance.MasterStoryLocalNpcListList.Find(
            x => x.StoryLocalNpcListId == areaId
        );

        if (data == null)
        {
            // わからんからfalse
            return false;
        }
        
        if (assetCategoryId == masterDataManager.eAssetCategory.CARD && assetValue == data.LegendCardId)
        {
            // レジェンドカード（つまりオリジナルカード）
            return true;
        }
        
        return false;
    }

    public static List<int> GetMovieList(int missionId)
    {
        // Returns the movie ids attached to the mission in master-list order. The result is never
        // null and is empty when the mission has no movie rows.
        List<int> movieList = new List<int>();
        List<StoryQuestMovieData> movieDataList = masterDataManager.Instance.MasterStoryQuestMovieList.FindAll(
            x => x.StoryQuestMissionId == missionId);
        if (movieDataList != null && movieDataList.Count > 0)
        {
            foreach (var movieData in movieDataList)
            {
                movieList.Add(movieData.StoryQuestMovieId);
            }
        }

        return movieList;
    }
}
