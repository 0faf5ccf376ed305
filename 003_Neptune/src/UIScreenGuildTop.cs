/*
 * Runs the guild home screen. Init checks guild-battle data, fetches a batch of guild, schedule
 * and notification data into masterDataManager, and fills the header, campaign label and
 * win-streak reward hint. SwitchMainView maps battle status and sequence to one of four views and
 * runs DrawMainView only when that view changes. After showing, OnShownCoroutine plays the
 * sub-tutorial and a queue of notification dialogs one at a time, reloading team info after each
 * and leaving through CheckOwnStatus once the player has no guild. ReloadTop, called from menu
 * dialogs, repeats part of that queue in OnReloadCoroutine after the triggering dialog closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class UIScreenGuildTop : UIScreen
{

  /// <summary>
  /// Avatar animation whose SetGuildMembers is called from both Init and ReloadTop, so the members
  /// shown follow the latest team data in masterDataManager.
  /// </summary>
  [SerializeField]
  private UIAnimationEventErrandTop UIAnim_GuildMemberAvatar;

  [SerializeField]
  private UIViewGuildCommonSummary View_GuildSummary;

  [SerializeField]
  private UIPanel footer;

  /// <summary>
  /// Position-setting button; Init calls OnUpdateNextLine on it after the first main view has been
  /// chosen.
  /// </summary>
  [SerializeField]
  private UIPartsGuildBattlePositionSettingBtn Parts_BattlePositionSettingBtn = null;

  /// <summary>
  /// Scout banner, hidden in grand prix views; in other views DrawMainView shows it only while
  /// memberCount differs from maxMemberNum.
  /// </summary>
  [SerializeField]
  [Header("GVG/GrandPrix")]
  private GameObject Obj_LetsScoutBanner;

  /// <summary>
  /// Grand prix info view, activated and filled from UserGrandPrixInfo in grand prix views and
  /// deactivated in the others.
  /// </summary>
  [SerializeField]
  private UIViewGrandPrixInfo View_GrandPrixInfo;

  /// <summary>
  /// Copied from UserTeamInfo.IsGuildMaster in Init and ReloadTop; the grade-up help step reads it
  /// to choose which help images to show.
  /// </summary>
  private bool isMaster;

  private bool isLoadSchedule;

  [SerializeField]
  private UICanvasWidgetBase canvasAnim = null;

  /// <summary>
  /// Join-request badge, shown to masters and sub-masters only while the join-request list has at
  /// least one entry; for other players it is never touched.
  /// </summary>
  [SerializeField]
  private UIBadge badgeNotice = null;

  [SerializeField]
  [Header("新UI")]
  private UICompositeToggle Toggle_GuildBG = null;

  [SerializeField]
  private UICompositeToggle Toggle_GuildSky = null;

  /// <summary>
  /// Index 1 in grand prix views and 0 otherwise; only the index-0 header loads the league rank
  /// icons.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_GuildBattleHeader = null;

  [SerializeField]
  private UITexture Texture_LeftIcon = null;

  [SerializeField]
  private UITexture Texture_RightIcon = null;

  [SerializeField]
  private UICompositeToggle Toggle_GuildBattleMode = null;

  /// <summary>
  /// DrawMainView sets, in this priority order: 0 for UNOPEN, 1 for no entry, 5 for grand prix
  /// open, 4 for grand prix closed, 3 for GVG open and 2 for everything else.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_GuildBattleBtn = null;

  /// <summary>
  /// Index 1 in grand prix views and 0 otherwise; OnClick_GVGDetail reads the index back to choose
  /// between the grand prix and the normal detail dialog.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_GuildBattleDetailBtn = null;

  [SerializeField]
  private UIDragDrawer DragDrawer_SlideWindow = null;

  /// <summary>
  /// Slide window index: 2 during matching, 1 after matching or while a battle is in process, 0
  /// otherwise, and always 0 when UNOPEN.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_SlideWindow = null;

  /// <summary>
  /// Matching summaries for the first and second battle; their GuildBattleData teamStatus.teamId
  /// also gates the opponent profile buttons, where an id of 0 opens nothing.
  /// </summary>
  [SerializeField]
  private UIViewGuildMatchingSummary View_1stBattleMatchingSummary = null;

  [SerializeField]
  private UIViewGuildMatchingSummary View_2ndBattleMatchingSummary = null;

  [SerializeField]
  private GameObject Flag_Object = null;

  [SerializeField]
  private UILabel tmCampaign = null;

  /// <summary>
  /// Hidden for UNOPEN, index 0 before the first battle, and index 1 with a next-reward hint once
  /// FirstBattle is non-zero.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_RewardButton = null;

  [SerializeField]
  private UILabel Label_NextText = null;

  [SerializeField]
  private UILabel Label_RewardName1 = null;

  [SerializeField]
  private UILabel Label_RewardName2 = null;

  [SerializeField]
  private UICompositeToggle Toggle_MarqueeBack = null;

  /// <summary>
  /// Upper text index set by DrawMainView: 1 countdown to start, 2 finished, 3 entry prompt, 4
  /// battle in progress, 5 results pending, 6 UNOPEN.
  /// </summary>
  [SerializeField]
  private UICompositeToggle Toggle_UpperText = null;

  /// <summary>
  /// Counts down to battle start when the upper text is 1; Timer_BattleEnd counts down to battle
  /// end when it is 4. Only one of the two is set per draw.
  /// </summary>
  [SerializeField]
  private UIPartsCountDownTimer Timer_NormalReady = null;

  /// <summary>
  /// Static message label, written only when no countdown runs and the red back is off; in UNOPEN
  /// it is cleared and hidden and ScrollFont_Marquee is used instead.
  /// </summary>
  [SerializeField]
  private UILabel Label_StopMarquee = null;

  [SerializeField]
  private UILabel Label_EffectMarquee = null;

  [SerializeField]
  private UIScrollStringFont ScrollFont_Marquee = null;

  [SerializeField]
  private UIPartsCountDownTimer Timer_BattleEnd = null;

  [SerializeField]
  private GameObject Glow_MemberWantedBtn = null;

  [SerializeField]
  private UIBadgeHome UnreadBadge = null;

  /// <summary>
  /// These five textures get materials loaded from GVGEventResources only in grand prix views;
  /// outside them they keep whatever material they already hold.
  /// </summary>
  [SerializeField]
  [Header("ギルバトイベント差替用")]
  private UITexture Texture_Bg;

  [SerializeField]
  private UITexture Texture_Header;

  [SerializeField]
  private UITexture Texture_DetailBtn;

  [SerializeField]
  private UITexture Texture_GvgBtnReady;

  [SerializeField]
  private UITexture Texture_GvgBtnOpen;

  /// <summary>
  /// Footer parts created in Init; ReloadTop closes and re-initialises pocoSystem.
  /// </summary>
  private UIPartsPocoSystem pocoSystem;

  private UIPartsCommonBack commonBack;

  /// <summary>
  /// Message and home-screen callback of the last leave dialog raised by CheckOwnStatus.
  /// </summary>
  private string m_dialogMsg = string.Empty;

  /// <summary>
  /// Set true at the start of each DrawMainView and false only for the no-entry statuses.
  /// </summary>
  private bool m_isAlreadyEntry;

  private Action<int> m_callback;

  /// <summary>
  /// When true, ReloadTop closes the poco system before re-initialising it; menu reload callbacks
  /// set it false first so that close is skipped once, and ReloadTop then sets it back to true.
  /// </summary>
  private bool m_isPocoAccess = true;

  /// <summary>
  /// True when the current draw shows a countdown timer rather than a static message.
  /// </summary>
  private bool m_isCountDownText;

  /// <summary>
  /// Recomputed by GetStatus in Init and at each DrawMainView; the reward button, the UNOPEN click
  /// message and the week-schedule step all read it.
  /// </summary>
  private UIScreenGuildTop.BATTLE_STATUS m_battleStatus;

  /// <summary>
  /// Zero-based index into the schedule's ruleList: nowWeek 1 gives index 0.
  /// </summary>
  private int m_weekIdx;

  /// <summary>
  /// Blocks a second opponent profile dialog until the first one's close callback clears it.
  /// </summary>
  private bool m_isOpenEnemyProf;

  /// <summary>
  /// While true, SwitchMainView returns at once, so battle-state changes do not redraw behind the
  /// open top menu.
  /// </summary>
  private bool m_isOpenTopMenu;

  /// <summary>
  /// OnReloadCoroutine waits on this flag; it is cleared when the member, master-menu or top-menu
  /// dialog opens and set when that dialog closes, so reload notifications appear only after the
  /// dialog is gone.
  /// </summary>
  private bool m_isStartReloadNotification;

  /// <summary>
  /// Last view DrawMainView started drawing; None makes the next SwitchMainView draw regardless of
  /// the computed view.
  /// </summary>
  private UIScreenGuildTop.MainView CurrentMainView;

  private UIScreenGuildTop.CURRENT_TIME current_time;

  private long m_endTime;

  /// <summary>
  /// Steps run in a fixed order: UI parts, the guild-battle check, the batched fetch, then widgets
  /// that read the fetched data, and the GuildBattleManager subscription last. Either early failure
  /// shows a dialog whose OK fetches user status and, on success, requests the home screen;
  /// auto-play is finished so it does not wait on this screen.
  /// </summary>
  protected override IEnumerator Init()
  {
    this.canvasAnim.CanvasIn();
    this.pocoSystem = UIPartsPocoSystem.Create(this.footer, false);
    this.commonBack = UIPartsCommonBack.Create(this.footer, false, null);
    this.commonBack.ForceSetButton("UIScreenLoginBonus", 1);
    if (this.UnreadBadge)
    {
      // The badge starts from the current unread count and is then kept current by
      // OnUnreadCntChange; OnDestroy removes this handler.
      this.UnreadBadge.Boot(RsSingleton<ChatManager>.Instance.ChatUnreadCnt);
      RsSingleton<ChatManager>.Instance.OnUnreadCntChangeCallback += new Action(this.OnUnreadCntChange);
    }
    // Cleared here because CheckOwnStatus returns false without checking anything while
    // IsBackMypage is set.
    masterDataManager.guildWork.IsBackMypage = false;
    // The connecting indicator is forced on and the loading dialog turned off for the setup calls;
    // both are restored right after the batched fetch.
    APIAgent.Instance.ForceShowConnectingIndicator(0f, 0f);
    APIAgent.Instance.ShowLoadingDialog = false;
    bool isApiSuccess = false;
    // The result flag is set through the callback; a false result takes the failure path below.
    yield return RsUtil.StartCoroutineSafe(this, GuildBattleApiManager.GvgApiCall((bool res) => isApiSuccess = res, false));
    if (!isApiSuccess)
    {
      this.InitFailed();
      UIDialogMsg.ShowDialog(string.Empty, "ギルド情報の取得に失敗しました\nホーム画面へ戻ります", UIDialog.CommandType.OK, (int x) => {
        APIAgent.Instance.AccessUserStatus((uUserStatus res) => UISupporter.ReqScreenMyPage(null), (APIError e) => {
        }, false);
      });
      RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      yield break;
    }
    // Missing team info, or team info without a member list, is treated like a failed load.
    if (masterDataManager.Instance.UserTeamInfo == null || masterDataManager.Instance.UserTeamInfo.memberList == null)
    {
      this.InitFailed();
      UIDialogMsg.ShowDialog(string.Empty, "ギルド情報が取得できませんでした\nホーム画面へ戻ります", UIDialog.CommandType.OK, (int x) => {
        APIAgent.Instance.AccessUserStatus((uUserStatus res) => UISupporter.ReqScreenMyPage(null), (APIError e) => {
        }, false);
      });
      RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      yield break;
    }
    this.isLoadSchedule = false;
    // All requests go out in one Access call; the results are read afterwards through
    // masterDataManager.Instance, not through the callback argument.
    List<APIRequestBase> requestList = new List<APIRequestBase>();
    requestList.Add(new APIRequestGuildBattleRuleInfo());
    APIRequestUserMarquee marqueeRequest = new APIRequestUserMarquee();
    marqueeRequest.SetCategory(APIRequestUserMarquee.CATEGORY.GUILD_TOP);
    requestList.Add(marqueeRequest);
    requestList.Add(new APIRequestUserPlayData());
    requestList.Add(new APIRequestGuildBattleUserStatusList());
    requestList.Add(new APIRequestSystemGetTime());
    requestList.Add(new APIRequestTeamNotification());
    APIRequestUserFirstAction firstActionRequest = new APIRequestUserFirstAction()
    {
      actionType = 5
    };
    requestList.Add(firstActionRequest);
    // scheduleId 0 with the player's own team id; teamData is read here without a null check, so
    // it must be present once the member-list check above has passed.
    APIRequestGuildBattleWeeklyHistory weeklyHistoryRequest = new APIRequestGuildBattleWeeklyHistory()
    {
      scheduleId = 0,
      teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId
    };
    requestList.Add(weeklyHistoryRequest);
    APIRequestTeamInfoSimple teamInfoSimpleRequest = new APIRequestTeamInfoSimple()
    {
      targetId = masterDataManager.Instance.UserStatus.playerInfo.userId
    };
    requestList.Add(teamInfoSimpleRequest);
    requestList.Add(new APIRequestGuildBattleEntryInfo());
    APIRequestDatabaseUnityConstList constListRequest = new APIRequestDatabaseUnityConstList();
    // Client constant keys fetched together with the rest of the batch.
    constListRequest.unityKeyList = new List<string>()
    {
      "playDataOpen",
      "rankingOpenGuild",
      "rankingOpenGuildWeekly",
      "lastguildbattletime",
      "guildbattleMatchingLimit",
      "rankingChangeUIGuild",
      "rankingHideDefferenceGuild",
      "rankingHideDefferenceGvgGrandPrix"
    };
    requestList.Add(constListRequest);
    requestList.Add(new APIRequestUserLoginCountInfo());
    requestList.Add(new APIRequestTeamJoinRequestMember());
    // The success callback converts nowWeek to a zero-based index and fills the campaign label;
    // the error callback is empty, so a failed batch still continues into the setup below with
    // whatever masterDataManager already holds.
    yield return APIAgent.Instance.Access<uGuildbattleRuleInfo>(requestList, (uGuildbattleRuleInfo res) => {
      this.isLoadSchedule = true;
      this.EndSuccessActionCampaign();
      this.m_weekIdx = masterDataManager.Instance.UserGuildbattleRuleInfo.nowWeek - 1;
      if (masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList.Count > this.m_weekIdx)
      {
        uRuleListData ruleData = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.ruleList[this.m_weekIdx];
        string campaignText = string.Empty;
        // Flags are tested in a fixed order and each match overwrites campaignText, so the last
        // matching flag wins; a type with both the RANKING and ACTION flags shows the ACTION text.
        // A non-empty ruleData.str replaces any flag text.
        uGuildbattleRuleInfo.eScheduleFlg scheduleFlg = (uGuildbattleRuleInfo.eScheduleFlg)ruleData.type;
        if (RsUtil.HasFlag(scheduleFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_FORGROUND))
        {
          campaignText = "全員前列モード";
        }
        if (RsUtil.HasFlag(scheduleFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_HIGHTENSHION))
        {
          campaignText = "ハイテンションモード";
        }
        if (RsUtil.HasFlag(scheduleFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_RANKING))
        {
          campaignText = "ランキングPt2倍";
        }
        if (RsUtil.HasFlag(scheduleFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_ACTION))
        {
          campaignText = "行動回数報酬UP";
        }
        if (RsUtil.HasFlag(scheduleFlg, uGuildbattleRuleInfo.eScheduleFlg.GUILDBATLE_RULE_PLATINA2))
        {
          campaignText = "勝利数報酬2倍";
        }
        if (!string.IsNullOrEmpty(ruleData.str))
        {
          campaignText = ruleData.str;
        }
        if (this.tmCampaign != null)
        {
          this.tmCampaign.text = campaignText;
        }
      }
      // FirstBattle is copied only when a first-action result came back; otherwise it keeps its
      // earlier value, which the reward-button logic below reads.
      if (masterDataManager.Instance.UserFirstAction != null)
      {
        masterDataManager.guildWork.FirstBattle = masterDataManager.Instance.UserFirstAction.result;
      }
    }, (APIError e) => {
    }, false, false, false, false, -1, -1, 0f, false);
    APIAgent.Instance.ShowLoadingDialog = true;
    APIAgent.Instance.ForceHideConnectingIndicator();
    // GRANDPRIX status picks one BGM and any other status the other, both cross-faded over one
    // second.
    if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
    {
      SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM073, 1f, true, 1f);
    }
    else
    {
      SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM009, 1f, true, 1f);
    }
    if (this.UIAnim_GuildMemberAvatar != null)
    {
      this.UIAnim_GuildMemberAvatar.SetGuildMembers();
    }
    // One frame passes before the widgets below are filled from the fetched data.
    yield return null;
    TimelineManager.checkTimelineFlgDelete(TimelineManager.PAGE_ID.GUILD_TOP);
    this.isMaster = masterDataManager.Instance.UserTeamInfo.IsGuildMaster;
    // The join-request badge is only touched for masters and sub-masters; for others it stays as
    // the prefab left it.
    if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
    {
      List<uJoinRequestMember> joinRequestList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
      if (joinRequestList != null && joinRequestList.Count > 0)
      {
        this.badgeNotice.gameObject.SetActive(true);
      }
      else
      {
        this.badgeNotice.gameObject.SetActive(false);
      }
    }
    if (this.View_GuildSummary)
    {
      this.View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
    }
    // Grade 5 hides Flag_Object; nothing here shows it again, and ReloadTop repeats the same
    // check.
    if (masterDataManager.Instance.UserTeamInfo.teamData.teamGrade == 5 && this.Flag_Object != null)
    {
      this.Flag_Object.SetActive(false);
    }
    // The glow is turned on when the recruit data's openFlg is 0; it is not turned off anywhere on
    // this screen.
    if (masterDataManager.Instance.UserTeamRecruit != null && masterDataManager.Instance.UserTeamRecruit.teamRecruitData.openFlg == 0 && this.Glow_MemberWantedBtn != null)
    {
      this.Glow_MemberWantedBtn.SetActive(true);
    }
    uGuildbattleEntryInfo entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
    this.m_battleStatus = this.GetStatus(entryInfo);
    // Reward hint: UNOPEN hides the button, FirstBattle 0 shows index 0 with no reward lookup, and
    // otherwise the win streak chooses a target win count and the name of the matching reward.
    if (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
    {
      if (this.Toggle_RewardButton != null)
      {
        this.Toggle_RewardButton.gameObject.SetActive(false);
      }
    }
    else if (masterDataManager.guildWork.FirstBattle == 0)
    {
      if (this.Toggle_RewardButton != null)
      {
        this.Toggle_RewardButton.indexValue = 0;
      }
    }
    else
    {
      int teamGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
      int continuousWin = masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2;
      string nextText = "次戦勝利で";
      int rewardIndex = 1;
      int targetRewardValue = 0;
      // continuousWin maps to a target win count: 0 gives 2 with its own nextText, 1 gives 2, 2
      // gives 3; above 2 the remainder mod 3 repeats that cycle. Example: continuousWin 7 gives 7
      // % 3 = 1, so target 2. A negative streak gives a remainder outside 0..2 and keeps the
      // defaults, target 0.
      if (continuousWin == 0)
      {
        rewardIndex = 1;
        targetRewardValue = 2;
        nextText = "あと2連勝で";
      }
      else if (continuousWin == 1)
      {
        rewardIndex = 1;
        targetRewardValue = 2;
        nextText = "次戦勝利で";
      }
      else if (continuousWin == 2)
      {
        rewardIndex = 1;
        targetRewardValue = 3;
        nextText = "次戦勝利で";
      }
      else
      {
        int winCycle = masterDataManager.Instance.UserTeamInfo.teamData.continuousWin2 % 3;
        if (winCycle == 0)
        {
          rewardIndex = 1;
          targetRewardValue = 2;
          nextText = "あと2連勝で";
        }
        else if (winCycle == 1)
        {
          rewardIndex = 1;
          targetRewardValue = 2;
          nextText = "次戦勝利で";
        }
        else if (winCycle == 2)
        {
          rewardIndex = 1;
          targetRewardValue = 3;
          nextText = "次戦勝利で";
        }
      }
      if (this.Toggle_RewardButton != null)
      {
        this.Toggle_RewardButton.indexValue = rewardIndex;
      }
      if (this.Label_NextText != null)
      {
        this.Label_NextText.text = nextText;
      }
      LogHelper.Log(string.Concat("dev_log !!!!! continuesWinCnt : ", continuousWin));
      LogHelper.Log(string.Concat("dev_log !!!!! _targetRewardVal : ", targetRewardValue));
      int lowerAssetNum = 0;
      masterDataManager.eAssetCategory lowerAssetCategory = default(masterDataManager.eAssetCategory);
      int lowerAssetValue = 0;
      int lowerRewardValue = 0;
      if (rewardIndex == 1)
      {
        // Only win-count rewards whose guildbattleLeagueId equals teamGrade are searched. An exact
        // rewardValue match writes the label, clears the fallback and stops; otherwise the largest
        // rewardValue below the target is remembered. Example: target 3 with entries 2 and 5 gives
        // no exact match, so the fallback holds 2 and that reward is shown.
        List<GuildbattleRewardData> rewardList = masterDataManager.Instance.MasterGuildbattleRewardList.FindAll((GuildbattleRewardData x) => x.rewardType == GuildbattleRewardData.eRewardType.WinsCounts && x.guildbattleLeagueId == teamGrade);
        foreach (GuildbattleRewardData rewardData in rewardList)
        {
          LogHelper.Log(string.Concat("dev_log !!!!! _data.rewardValue : ", rewardData.rewardValue));
          if (rewardData.rewardValue == targetRewardValue)
          {
            if (this.Label_RewardName1 != null)
            {
              this.Label_RewardName1.text = AssetSupport.GetAssetNameAndNum(rewardData.assetCategoryId, rewardData.assetValue, rewardData.assetNum);
            }
            lowerAssetNum = 0;
            lowerAssetCategory = default(masterDataManager.eAssetCategory);
            lowerAssetValue = 0;
            lowerRewardValue = 0;
            break;
          }
          if (rewardData.rewardValue < targetRewardValue && lowerRewardValue < rewardData.rewardValue)
          {
            lowerAssetNum = rewardData.assetNum;
            lowerAssetCategory = rewardData.assetCategoryId;
            lowerAssetValue = rewardData.assetValue;
            lowerRewardValue = rewardData.rewardValue;
          }
        }
        // The fallback applies only when some lower reward was recorded; with neither an exact nor
        // a lower entry, Label_RewardName1 keeps its previous text.
        if (lowerRewardValue != 0 && this.Label_RewardName1 != null)
        {
          this.Label_RewardName1.text = AssetSupport.GetAssetNameAndNum(lowerAssetCategory, lowerAssetValue, lowerAssetNum);
        }
      }
    }
    // First draw; the subscription added right after it lets later GuildBattleManager changes
    // redraw through the same path.
    this.SwitchMainView();
    // Reset so the next ReloadTop closes the poco system unless a caller clears it first.
    this.m_isPocoAccess = true;
    if (this.Parts_BattlePositionSettingBtn)
    {
      this.Parts_BattlePositionSettingBtn.OnUpdateNextLine();
    }
    RsSingleton<GuildBattleManager>.Instance.OnChangeCallback += new Action(this.SwitchMainView);
  }

  private void OnEnable()
  {
  }

  /// <summary>
  /// Stops, by name, the two coroutines this class starts by name string, so a disabled screen does
  /// not keep running the tutorial talk or the notification queue.
  /// </summary>
  private void OnDisable()
  {
    LogHelper.Log("dev_log @@@@@ OnDisable");
    base.StopCoroutine("SubTutorialTalk");
    base.StopCoroutine("OnShownCoroutine");
  }

  private void EndSuccessActionCampaign()
  {
  }

  private void EndFailedActionCampaign()
  {
  }

  /// <summary>
  /// Reapplies team-dependent widgets from masterDataManager without refetching them, then starts
  /// OnReloadCoroutine to fetch and show notifications. ReloadTop itself does not call
  /// SwitchMainView; the notification steps and some callers force the redraw.
  /// </summary>
  public void ReloadTop()
  {
    LogHelper.Log("dev_log @@@@@ Reload Guild Top");
    if (this.pocoSystem != null)
    {
      // The poco system is closed only when m_isPocoAccess is true; otherwise only the flag is
      // reset. ProcInit runs in both cases.
      if (this.m_isPocoAccess)
      {
        this.pocoSystem.DirectClose(true);
      }
      else
      {
        this.m_isPocoAccess = true;
      }
      this.pocoSystem.ProcInit();
    }
    if (this.UIAnim_GuildMemberAvatar != null)
    {
      this.UIAnim_GuildMemberAvatar.SetGuildMembers();
    }
    this.isMaster = masterDataManager.Instance.UserTeamInfo.IsGuildMaster;
    if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
    {
      List<uJoinRequestMember> joinRequestList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
      if (joinRequestList == null || joinRequestList.Count <= 0)
      {
        this.badgeNotice.gameObject.SetActive(false);
      }
      else
      {
        this.badgeNotice.gameObject.SetActive(true);
      }
    }
    if (this.View_GuildSummary)
    {
      this.View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
    }
    if (masterDataManager.Instance.UserTeamInfo.teamData.teamGrade == 5 && this.Flag_Object != null)
    {
      this.Flag_Object.SetActive(false);
    }
    if (masterDataManager.Instance.UserTeamRecruit != null && masterDataManager.Instance.UserTeamRecruit.teamRecruitData.openFlg == 0 && this.Glow_MemberWantedBtn != null)
    {
      this.Glow_MemberWantedBtn.SetActive(true);
    }
    if (this.Texture_LeftIcon != null && this.Texture_RightIcon != null)
    {
      // The team's rank looks up league data, and rank 1's data is used when that lookup returns
      // null. Both textures are cleared first so the old icon is not shown while the new one loads
      // asynchronously.
      GuildbattleLeagueData guildbattleLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
      if (guildbattleLeagueData == null)
      {
        guildbattleLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
      }
      this.Texture_LeftIcon.mainTexture = null;
      this.Texture_RightIcon.mainTexture = null;
      RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(guildbattleLeagueData.GuildbattleLeagueId, (Texture2D x) => {
        this.Texture_LeftIcon.mainTexture = x;
        this.Texture_RightIcon.mainTexture = x;
      });
    }
    RsUtil.StartCoroutineSafe(this, this.OnReloadCoroutine());
  }

  /// <summary>
  /// Checks run in priority order: missing team data or team id 0 gives FREE; NO_ENTRY gives
  /// NORMAL_NO_ENTRY even in grand prix; TODAY_END outside UNOPEN gives FINISHED; then the status
  /// decides, IN_PROCESS selecting the OPEN variant and any other sequence the READY one. Example:
  /// GRANDPRIX with AFTER_MATHING gives SELECTION_READY. Unknown statuses give FREE.
  /// </summary>
  private UIScreenGuildTop.BATTLE_STATUS GetStatus(uGuildbattleEntryInfo info)
  {
    masterDataManager.Instance.UserTeamInfo.DumpLog();
    if (masterDataManager.Instance.UserTeamInfo.teamData == null || masterDataManager.Instance.UserTeamInfo.teamData.teamId == 0)
    {
      return UIScreenGuildTop.BATTLE_STATUS.FREE;
    }
    uGuildbattleEntryInfo.GB_SEQUENCE gbSequence = info.GbSequence;
    if (gbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.NO_ENTRY)
    {
      return UIScreenGuildTop.BATTLE_STATUS.NORMAL_NO_ENTRY;
    }
    if (info.GuildbattleStatus != uGuildbattleEntryInfo.GB_STATUS.UNOPEN && gbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.TODAY_END)
    {
      return UIScreenGuildTop.BATTLE_STATUS.FINISHED;
    }
    switch (info.GuildbattleStatus)
    {
      case uGuildbattleEntryInfo.GB_STATUS.NORMAL_GVG:
      {
        if (gbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
        {
          return UIScreenGuildTop.BATTLE_STATUS.NORMAL_READY;
        }
        return UIScreenGuildTop.BATTLE_STATUS.NORMAL_OPEN;
      }
      case uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX:
      {
        if (gbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
        {
          return UIScreenGuildTop.BATTLE_STATUS.SELECTION_READY;
        }
        return UIScreenGuildTop.BATTLE_STATUS.SELECTION_OPEN;
      }
      case uGuildbattleEntryInfo.GB_STATUS.UNOPEN:
      {
        return UIScreenGuildTop.BATTLE_STATUS.UNOPEN;
      }
      default:
      {
        return UIScreenGuildTop.BATTLE_STATUS.FREE;
      }
    }
  }

  /// <summary>
  /// The post-show coroutine is started by name so that OnDisable can stop it by the same name.
  /// </summary>
  protected override void OnShown()
  {
    base.OnShown();
    RsUtil.StartCoroutineSafe(this, "OnShownCoroutine");
  }

  /// <summary>
  /// Each step waits for its dialog before the next: fade, sub-tutorial, notice dialog, league up
  /// or down, new battle result, new trophy, grade down and grade up, grand prix help, week
  /// schedule. After each step that can change membership it reloads team info, and if
  /// CheckOwnStatus reports no guild it unsubscribes and stops, so no later dialogs appear.
  /// </summary>
  private IEnumerator OnShownCoroutine()
  {
    // Auto-play started here is finished either after the fade or by the sub-tutorial's own
    // FinishAutoPlay calls.
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    if (RsGUIManager.IsCameraFadeBlackOut())
    {
      // The fade helper runs without being awaited; the 0.2 second wait only gives it a head start
      // before the canvas fades in.
      RsUtil.StartCoroutineSafe(this, this.co_FadeUpdate());
      yield return new WaitForSeconds(0.2f);
    }
    yield return RsUtil.StartCoroutineSafe(this, this.canvasAnim.FadeIn(false));
    // The sub-tutorial runs only while GvG is not open and the tutorial manager says it should
    // boot.
    if (masterDataManager.Instance.OpenGvG || !RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GUILD_TOP))
    {
      yield return null;
      RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
    else
    {
      yield return RsUtil.StartCoroutineSafe(this, "SubTutorialTalk");
    }
    yield return RsUtil.StartCoroutineSafe(this, this.ShowNoticeDialog());
    List<APIResponseTeamNotificationData> notificationList = null;
    APIResponseTeamNotificationData leagueUpData = null;
    APIResponseTeamNotificationData leagueDownData = null;
    // Notification 7 drives the league-up dialog and 8 the league-down dialog; when both are
    // present only league-up is shown in this pass because of the else-if.
    if (masterDataManager.Instance.TeamNotification != null)
    {
      notificationList = masterDataManager.Instance.TeamNotification.notificationList;
      if (notificationList != null)
      {
        leagueUpData = notificationList.Find((APIResponseTeamNotificationData x) => x.notificationId == 7);
        leagueDownData = notificationList.Find((APIResponseTeamNotificationData x) => x.notificationId == 8);
      }
    }
    if (leagueUpData != null)
    {
      bool isWaiting = true;
      // Closing the dialog deletes the notification on the server; success and error both end the
      // wait, and InitFailedCallback ends it too if the dialog cannot set itself up.
      UIDialogLeagueUp leagueUpDialog = RsGUIManager.ReqDialog<UIDialogLeagueUp>("UIDialogLeagueUp", false, (int x) => {
        APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
        {
          notificationId = leagueUpData.notificationId
        };
        APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
      }, null);
      leagueUpDialog.LeagueType = UIDialogLeagueUp.eLeagueType.GRank;
      // Old rank is the team's current rank when that is below the new value, otherwise one less
      // than the new value. Example: teamRank 3 with value 3 gives OldRank 2.
      leagueUpDialog.OldRank = (masterDataManager.Instance.UserTeamInfo.teamData.teamRank < leagueUpData.value ? masterDataManager.Instance.UserTeamInfo.teamData.teamRank : leagueUpData.value - 1);
      leagueUpDialog.NewRank = leagueUpData.value;
      leagueUpDialog.InitFailedCallback = () => isWaiting = false;
      while (isWaiting)
      {
        yield return null;
      }
      // Team info is reloaded so CheckOwnStatus and the redraw read fresh data; a true result
      // means the leave dialog is showing, so the view subscription is dropped and the queue ends.
      yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        yield break;
      }
      // Forces a redraw even if the computed main view has not changed.
      this.cb_UpdateMainView();
    }
    else if (leagueDownData != null)
    {
      bool isWaiting = true;
      UIDialogLeagueDown leagueDownDialog = RsGUIManager.ReqDialog<UIDialogLeagueDown>("UIDialogLeagueDown", false, (int x) => {
        APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
        {
          notificationId = leagueDownData.notificationId
        };
        APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
      }, null);
      leagueDownDialog.LeagueType = UIDialogLeagueDown.eLeagueType.GRank;
      // Old rank for a drop is teamRank + 1 when the current rank is above the value, otherwise
      // value + 1. Example: teamRank 4 with value 4 gives OldRank 5.
      leagueDownDialog.OldRank = (masterDataManager.Instance.UserTeamInfo.teamData.teamRank > leagueDownData.value ? masterDataManager.Instance.UserTeamInfo.teamData.teamRank + 1 : leagueDownData.value + 1);
      leagueDownDialog.NewRank = leagueDownData.value;
      leagueDownDialog.InitFailedCallback = () => isWaiting = false;
      while (isWaiting)
      {
        yield return null;
      }
      yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        yield break;
      }
      this.cb_UpdateMainView();
    }
    // A pending battle result is cleared locally before its dialogs show, so the message and the
    // result dialog come once per result even if the coroutine stops later. The step is skipped
    // while GvG is open.
    if (!masterDataManager.Instance.OpenGvG && masterDataManager.Instance.UserGuildbattleEntryInfo.newGuildbattleResult > 0)
    {
      masterDataManager.Instance.UserGuildbattleEntryInfo.newGuildbattleResult = 0;
      bool isWaiting = true;
      UIDialogMsg.ShowDialog(string.Empty, "ギルドバトルの結果がでました", UIDialog.CommandType.OK, (int x) => isWaiting = false);
      while (isWaiting)
      {
        yield return null;
      }
      isWaiting = true;
      UIDialogGVGTeamResult teamResultDialog = RsGUIManager.ReqDialog<UIDialogGVGTeamResult>("Guild/UIDialogGVGTeamResult", true, (int x2) => isWaiting = false, null);
      // Either the dialog's close callback or its Callback ends the wait.
      teamResultDialog.Callback = () => isWaiting = false;
      while (isWaiting)
      {
        yield return null;
      }
      yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        yield break;
      }
      this.cb_UpdateMainView();
    }
    // Needs notification 6. Trophies are sorted newest first by createDate and the newest id is
    // looked up in the saved shown-list; List<int>.Find returns 0 when nothing matches, so savedId
    // 0 means the newest trophy has not been shown yet.
    if (masterDataManager.Instance.UserTeamInfo.teamTrophyCount > 0)
    {
      bool hasNewTrophy = false;
      int trophyId = 0;
      if (masterDataManager.Instance.TeamNotification != null)
      {
        APIResponseTeamNotificationData trophyNotification = masterDataManager.Instance.TeamNotification.notificationList.Find((APIResponseTeamNotificationData a) => a.notificationId == 6);
        if (trophyNotification != null && masterDataManager.Instance.UserTeamInfo.teamTrophyList != null && masterDataManager.Instance.UserTeamInfo.teamTrophyList.Count > 0)
        {
          List<uTrophyList> list = masterDataManager.Instance.UserTeamInfo.teamTrophyList.Select((uTrophyList x) => new { x = x }).OrderByDescending(x => x.x.createDate).Select(x => x.x).ToList();
          int savedId = RsSingleton<SaveDataManager>.Instance.ShowGuildTrophyIdList.Find((int x) => x == list[0].trophyId);
          if (savedId == 0)
          {
            hasNewTrophy = true;
            trophyId = list[0].trophyId;
          }
          LogHelper.Log(string.Concat("dev_log @@@@@ _saveId : ", savedId));
          LogHelper.Log(string.Concat("dev_log @@@@@ _trophyId : ", trophyId));
        }
      }
      if (hasNewTrophy)
      {
        bool isWaiting = true;
        UIDialogCommonReward rewardDialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (int x) => {
          APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
          {
            notificationId = 6
          };
          APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
        }, null);
        rewardDialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Trophy;
        rewardDialog.SetTeamAssetValues(masterDataManager.eTeamAssetCategory.TROPHY, trophyId, 1);
        // The trophy id is recorded and saved before the wait, so it is not offered again even if
        // the screen closes during the dialog.
        RsSingleton<SaveDataManager>.Instance.ShowGuildTrophyIdListAdd(trophyId);
        RsSingleton<SaveDataManager>.Instance.Save();
        while (isWaiting)
        {
          yield return null;
        }
      }
    }
    if (masterDataManager.Instance.TeamNotification != null)
    {
      // Notification 3 shows the grade dialog with GradeUp false and notification 2 with GradeUp
      // true; both can appear in one pass, grade down first, each fed the current grade and member
      // counts.
      APIResponseTeamNotificationData gradeNotification = masterDataManager.Instance.TeamNotification.notificationList.Find((APIResponseTeamNotificationData a) => a.notificationId == 3);
      if (gradeNotification != null)
      {
        bool isWaiting = true;
        UIDialogGuildGradeUpDown gradeDownDialog = RsGUIManager.ReqDialog<UIDialogGuildGradeUpDown>("UIDialogGuildGradeUpDown", true, (int x) => {
          APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
          {
            notificationId = 3
          };
          APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
        }, null);
        gradeDownDialog.GradeUp = false;
        gradeDownDialog.ToGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
        gradeDownDialog.MemberCnt = masterDataManager.Instance.UserTeamInfo.teamData.memberCount;
        gradeDownDialog.MemberCntMax = masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum;
        while (isWaiting)
        {
          yield return null;
        }
        yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
        if (this.CheckOwnStatus())
        {
          if (RsSingleton<GuildBattleManager>.Instance != null)
          {
            RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
          }
          yield break;
        }
        this.cb_UpdateMainView();
      }
      gradeNotification = masterDataManager.Instance.TeamNotification.notificationList.Find((APIResponseTeamNotificationData a) => a.notificationId == 2);
      if (gradeNotification != null)
      {
        bool isFinished = false;
        UIDialogGuildGradeUpDown gradeUpDialog = RsGUIManager.ReqDialog<UIDialogGuildGradeUpDown>("UIDialogGuildGradeUpDown", true, (int x) => {
          APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
          {
            notificationId = 2
          };
          APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isFinished = true, (APIError e) => isFinished = true);
        }, null);
        gradeUpDialog.GradeUp = true;
        gradeUpDialog.ToGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
        gradeUpDialog.MemberCnt = masterDataManager.Instance.UserTeamInfo.teamData.memberCount;
        gradeUpDialog.MemberCntMax = masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum;
        while (!isFinished)
        {
          yield return null;
        }
        // After a grade-up a one-time help set may follow: masters with at least six members see
        // the CIRCLE pair; everyone else with at least four members sees the other pair. Each is
        // marked in local save data right after booting. A master with six or more who has already
        // seen the master set gets no help here.
        if (this.isMaster && masterDataManager.Instance.UserTeamInfo.teamData.memberCount >= 6)
        {
          if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMasterNavi)
          {
            isFinished = false;
            UIDialogHelpImage helpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
            List<string> helpImages = new List<string>()
            {
              "Images/Help/ST_Guild_MembersMax_03",
              "Images/Help/ST_Guild_MembersMax_04"
            };
            helpDialog.Boot(() => isFinished = true, helpImages, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
            RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMasterNavi = true;
            RsSingleton<SaveDataManager>.Instance.Save();
          }
        }
        else if (masterDataManager.Instance.UserTeamInfo.teamData.memberCount >= 4 && !RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMemberNavi)
        {
          isFinished = false;
          UIDialogHelpImage helpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
          List<string> helpImages = new List<string>()
          {
            "Images/Help/ST_Guild_MembersMax_01",
            "Images/Help/ST_Guild_MembersMax_02"
          };
          helpDialog.Boot(() => isFinished = true, helpImages, UIDialogHelpImage.TOUCH_TYPE.NORMAL);
          RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMemberNavi = true;
          RsSingleton<SaveDataManager>.Instance.Save();
        }
        // isFinished is still true here unless a help dialog was booted, so this loop only waits
        // while help is on screen.
        while (!isFinished)
        {
          yield return null;
        }
        yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
        if (this.CheckOwnStatus())
        {
          if (RsSingleton<GuildBattleManager>.Instance != null)
          {
            RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
          }
          yield break;
        }
        this.cb_UpdateMainView();
      }
    }
    // Grand prix help appears once per event: the event id saved under GVG_GPX_HELP in server
    // prefs is compared with the current one. The Boot callback is empty, so the coroutine waits
    // only for the prefs save request, not for the help to close.
    if (masterDataManager.Instance.UserGrandPrixBaseInfo.InGrandPrix)
    {
      int eventId = masterDataManager.Instance.UserGrandPrixBaseInfo.CurrentEventID;
      if (APIPrefs.GetIntValue("GVG_GPX_HELP") != eventId)
      {
        UIDialogHelpImage grandPrixHelpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
        List<string> grandPrixHelpImages = new List<string>()
        {
          GVGEventResources.GuildTopHelp(-1)
        };
        grandPrixHelpDialog.Boot(() => {
        }, grandPrixHelpImages, UIDialogHelpImage.TOUCH_TYPE.NORMAL);
        APIRequestPrefsSave prefsRequest = new APIRequestPrefsSave()
        {
          key = "GVG_GPX_HELP",
          value = eventId.ToString()
        };
        yield return APIAgent.Instance.AccessHidden<APIResponsePrefsSave>(prefsRequest, (APIResponsePrefsSave res) => {
        }, (APIError e) => {
        });
      }
    }
    // The week-schedule step is skipped entirely while battles are UNOPEN.
    if (this.m_battleStatus != UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
    {
      yield return RsUtil.StartCoroutineSafe(this, this.ShowWeekSchedule());
    }
  }

  /// <summary>
  /// Fetches team notifications quietly, finishes auto-play and stops on a fetch error. Otherwise
  /// it waits for m_isStartReloadNotification, set when the dialog that triggered the reload
  /// closes, then repeats only the league and grade steps of OnShownCoroutine with the same
  /// reload-and-check after each.
  /// </summary>
  private IEnumerator OnReloadCoroutine()
  {
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    bool isError = false;
    APIRequestTeamNotification notificationRequest = new APIRequestTeamNotification();
    yield return APIAgent.Instance.AccessHidden<APIResponseTeamNotification>(notificationRequest, (APIResponseTeamNotification res) => {
    }, (APIError e) => isError = true);
    if (RsGUIManager.IsCameraFadeBlackOut())
    {
      RsUtil.StartCoroutineSafe(this, this.co_FadeUpdate());
      yield return new WaitForSeconds(0.2f);
    }
    yield return null;
    RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    if (isError)
    {
      yield break;
    }
    while (!this.m_isStartReloadNotification)
    {
      yield return null;
    }
    List<APIResponseTeamNotificationData> notificationList = null;
    APIResponseTeamNotificationData leagueUpData = null;
    APIResponseTeamNotificationData leagueDownData = null;
    if (masterDataManager.Instance.TeamNotification != null)
    {
      notificationList = masterDataManager.Instance.TeamNotification.notificationList;
      if (notificationList != null)
      {
        leagueUpData = notificationList.Find((APIResponseTeamNotificationData x) => x.notificationId == 7);
        leagueDownData = notificationList.Find((APIResponseTeamNotificationData x) => x.notificationId == 8);
      }
    }
    if (leagueUpData != null)
    {
      bool isWaiting = true;
      UIDialogLeagueUp leagueUpDialog = RsGUIManager.ReqDialog<UIDialogLeagueUp>("UIDialogLeagueUp", false, (int x) => {
        APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
        {
          notificationId = leagueUpData.notificationId
        };
        APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
      }, null);
      leagueUpDialog.LeagueType = UIDialogLeagueUp.eLeagueType.GRank;
      leagueUpDialog.OldRank = (masterDataManager.Instance.UserTeamInfo.teamData.teamRank < leagueUpData.value ? masterDataManager.Instance.UserTeamInfo.teamData.teamRank : leagueUpData.value - 1);
      leagueUpDialog.NewRank = leagueUpData.value;
      leagueUpDialog.InitFailedCallback = () => isWaiting = false;
      while (isWaiting)
      {
        yield return null;
      }
      yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        yield break;
      }
      this.cb_UpdateMainView();
    }
    else if (leagueDownData != null)
    {
      bool isWaiting = true;
      UIDialogLeagueDown leagueDownDialog = RsGUIManager.ReqDialog<UIDialogLeagueDown>("UIDialogLeagueDown", false, (int x) => {
        APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
        {
          notificationId = leagueDownData.notificationId
        };
        APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
      }, null);
      leagueDownDialog.LeagueType = UIDialogLeagueDown.eLeagueType.GRank;
      leagueDownDialog.OldRank = (masterDataManager.Instance.UserTeamInfo.teamData.teamRank > leagueDownData.value ? masterDataManager.Instance.UserTeamInfo.teamData.teamRank + 1 : leagueDownData.value + 1);
      leagueDownDialog.NewRank = leagueDownData.value;
      leagueDownDialog.InitFailedCallback = () => isWaiting = false;
      while (isWaiting)
      {
        yield return null;
      }
      yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        yield break;
      }
      this.cb_UpdateMainView();
    }
    if (masterDataManager.Instance.TeamNotification != null)
    {
      APIResponseTeamNotificationData gradeNotification = masterDataManager.Instance.TeamNotification.notificationList.Find((APIResponseTeamNotificationData a) => a.notificationId == 3);
      if (gradeNotification != null)
      {
        bool isWaiting = true;
        UIDialogGuildGradeUpDown gradeDownDialog = RsGUIManager.ReqDialog<UIDialogGuildGradeUpDown>("UIDialogGuildGradeUpDown", true, (int x) => {
          APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
          {
            notificationId = 3
          };
          APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isWaiting = false, (APIError e) => isWaiting = false);
        }, null);
        gradeDownDialog.GradeUp = false;
        gradeDownDialog.ToGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
        gradeDownDialog.MemberCnt = masterDataManager.Instance.UserTeamInfo.teamData.memberCount;
        gradeDownDialog.MemberCntMax = masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum;
        while (isWaiting)
        {
          yield return null;
        }
        yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
        if (this.CheckOwnStatus())
        {
          if (RsSingleton<GuildBattleManager>.Instance != null)
          {
            RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
          }
          yield break;
        }
        this.cb_UpdateMainView();
      }
      gradeNotification = masterDataManager.Instance.TeamNotification.notificationList.Find((APIResponseTeamNotificationData a) => a.notificationId == 2);
      if (gradeNotification != null)
      {
        bool isFinished = false;
        UIDialogGuildGradeUpDown gradeUpDialog = RsGUIManager.ReqDialog<UIDialogGuildGradeUpDown>("UIDialogGuildGradeUpDown", true, (int x) => {
          APIRequestTeamNotificationDelete deleteRequest = new APIRequestTeamNotificationDelete()
          {
            notificationId = 2
          };
          APIAgent.Instance.AccessHidden<APIResponseTeamNotificationDelete>(deleteRequest, (APIResponseTeamNotificationDelete res) => isFinished = true, (APIError e) => isFinished = true);
        }, null);
        gradeUpDialog.GradeUp = true;
        gradeUpDialog.ToGrade = masterDataManager.Instance.UserTeamInfo.teamData.teamGrade;
        gradeUpDialog.MemberCnt = masterDataManager.Instance.UserTeamInfo.teamData.memberCount;
        gradeUpDialog.MemberCntMax = masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum;
        while (!isFinished)
        {
          yield return null;
        }
        if (this.isMaster && masterDataManager.Instance.UserTeamInfo.teamData.memberCount >= 6)
        {
          if (!RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMasterNavi)
          {
            isFinished = false;
            UIDialogHelpImage helpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
            List<string> helpImages = new List<string>()
            {
              "Images/Help/ST_Guild_MembersMax_03",
              "Images/Help/ST_Guild_MembersMax_04"
            };
            helpDialog.Boot(() => isFinished = true, helpImages, UIDialogHelpImage.TOUCH_TYPE.CIRCLE);
            RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMasterNavi = true;
            RsSingleton<SaveDataManager>.Instance.Save();
          }
        }
        else if (masterDataManager.Instance.UserTeamInfo.teamData.memberCount >= 4 && !RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMemberNavi)
        {
          isFinished = false;
          UIDialogHelpImage helpDialog = RsGUIManager.ReqDialog<UIDialogHelpImage>("UIDialogHelpImage", true, null, null);
          List<string> helpImages = new List<string>()
          {
            "Images/Help/ST_Guild_MembersMax_01",
            "Images/Help/ST_Guild_MembersMax_02"
          };
          helpDialog.Boot(() => isFinished = true, helpImages, UIDialogHelpImage.TOUCH_TYPE.NORMAL);
          RsSingleton<SaveDataManager>.Instance.localSaveData.isShowGuildMemberNavi = true;
          RsSingleton<SaveDataManager>.Instance.Save();
        }
        while (!isFinished)
        {
          yield return null;
        }
        yield return RsUtil.StartCoroutineSafe(this, this.ReloadTeamInfo());
        if (this.CheckOwnStatus())
        {
          if (RsSingleton<GuildBattleManager>.Instance != null)
          {
            RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
          }
          yield break;
        }
        this.cb_UpdateMainView();
      }
    }
  }

  /// <summary>
  /// Requests team info and user status together; both callbacks are empty, so callers continue
  /// after a failure and read masterDataManager as it then stands.
  /// </summary>
  private IEnumerator ReloadTeamInfo()
  {
    LogHelper.Log("dev_log @@@@@ ReloadTeamInfo");
    List<APIRequestBase> requestList = new List<APIRequestBase>();
    requestList.Add(new APIRequestTeamInfo());
    requestList.Add(new APIRequestUserStatus());
    yield return APIAgent.Instance.AccessHidden<uTeamInfo>(requestList, (uTeamInfo res) => {
    }, (APIError e) => {
    });
    yield break;
  }

  /// <summary>
  /// Waits for the web-view guide to close, then marks isGuildMasterGuide in local save data and
  /// saves.
  /// </summary>
  private IEnumerator ShowGuildMasterGuide()
  {
    bool isClosed = false;
    UIDialogWebView.ShowDialog(string.Empty, "simpleView/Index?page=GuidanceGuildMaster&isWebViewLaunch=1", UIDialog.CommandType.OK, (int x) => isClosed = true, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
    while (!isClosed)
    {
      yield return null;
    }
    RsSingleton<SaveDataManager>.Instance.localSaveData.isGuildMasterGuide = true;
    RsSingleton<SaveDataManager>.Instance.Save();
    yield return null;
    yield break;
  }

  /// <summary>
  /// Shows the schedule dialog once per schedule id: the current guildbattleScheduleId is stored
  /// and saved before the dialog opens, and a stored id equal to it skips the dialog.
  /// </summary>
  private IEnumerator ShowWeekSchedule()
  {
    int watchGuildBattleWeekScheduleId = RsSingleton<SaveDataManager>.Instance.localSaveData.WatchGuildBattleWeekScheduleId;
    if (watchGuildBattleWeekScheduleId != masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.guildbattleScheduleId)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.WatchGuildBattleWeekScheduleId = masterDataManager.Instance.UserGuildbattleRuleInfo.schedule.guildbattleScheduleId;
      RsSingleton<SaveDataManager>.Instance.Save();
      bool isWaiting = true;
      RsGUIManager.ReqDialog("Guild/UIDialogGuildBattleSchedule", true, (int x) => isWaiting = false, null, false);
      while (isWaiting)
      {
        yield return null;
      }
    }
    else
    {
      yield break;
    }
  }

  /// <summary>
  /// Polls every frame until UI requests report ALLEND while the camera is still blacked out, then
  /// hides the connecting indicator and starts the fade-in.
  /// </summary>
  private IEnumerator co_FadeUpdate()
  {
    LogHelper.Log("==========co update");
    while (true)
    {
      if (UIBase.GetUIBaseReqSequence() == UIBase.eReqSequence.ALLEND && RsGUIManager.IsCameraFadeBlackOut())
      {
        APIAgent.Instance.HideConnectingIndicator();
        RsGUIManager.CameraFadeBlackInWaitFrame(0.1f, 4, delegate
        {
        });
        yield break;
      }
      yield return null;
    }
  }

  protected override void OnHide()
  {
  }

  /// <summary>
  /// Removes both handlers added in Init; each singleton is null-checked before use.
  /// </summary>
  private void OnDestroy()
  {
    if (RsSingleton<GuildBattleManager>.Instance != null)
    {
      RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
    }
    if (RsSingleton<ChatManager>.Instance != null)
    {
      RsSingleton<ChatManager>.Instance.OnUnreadCntChangeCallback -= new Action(this.OnUnreadCntChange);
    }
  }

  /// <summary>
  /// Skipped while the top menu is open. GRANDPRIX gives GrandPrixOpen when the sequence is
  /// IN_PROCESS and GrandPrixClose otherwise; other statuses give GVGOpen or GVGClose the same way.
  /// Drawing starts only on a change from CurrentMainView, so repeated events with the same view do
  /// nothing.
  /// </summary>
  private void SwitchMainView()
  {
    if (this.m_isOpenTopMenu)
    {
      return;
    }
    LogHelper.LogWarning("UIScreenGuildTop.SwitchMainView()");
    UIScreenGuildTop.MainView mainView = UIScreenGuildTop.MainView.None;
    if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX)
    {
      if (masterDataManager.Instance.UserGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
      {
        mainView = UIScreenGuildTop.MainView.GrandPrixOpen;
      }
      else
      {
        mainView = UIScreenGuildTop.MainView.GrandPrixClose;
      }
    }
    else if (masterDataManager.Instance.UserGuildbattleEntryInfo.GbSequence != uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
    {
      mainView = UIScreenGuildTop.MainView.GVGClose;
    }
    else
    {
      mainView = UIScreenGuildTop.MainView.GVGOpen;
    }
    if (this.CurrentMainView != mainView)
    {
      RsUtil.StartCoroutineSafe(this, this.DrawMainView(mainView));
    }
  }

  /// <summary>
  /// CurrentMainView is set before the 0.5 second delay, so a SwitchMainView call during the delay
  /// sees the new view and does not start a second draw. A draw from None, the first one or one
  /// forced by cb_UpdateMainView, skips the delay. The rest sets background, header, buttons, sky,
  /// upper text, timers, marquee, slide window and summaries.
  /// </summary>
  private IEnumerator DrawMainView(UIScreenGuildTop.MainView _nextMainView)
  {
    uGuildbattleEntryInfo entryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
    uGuildbattleData matchingData = entryInfo.guildbattleData;
    if (this.View_GuildSummary)
    {
      this.View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
    }
    this.m_battleStatus = this.GetStatus(entryInfo);
    UIScreenGuildTop.MainView previousMainView = this.CurrentMainView;
    this.CurrentMainView = _nextMainView;
    if (previousMainView != UIScreenGuildTop.MainView.None)
    {
      yield return new WaitForSeconds(0.5f);
    }
    // Grand prix views drive background, header and detail-button indices, the event textures and
    // the scout banner.
    bool isGrandPrix = _nextMainView == UIScreenGuildTop.MainView.GrandPrixOpen || _nextMainView == UIScreenGuildTop.MainView.GrandPrixClose;
    if (isGrandPrix)
    {
      if (this.Obj_LetsScoutBanner)
      {
        this.Obj_LetsScoutBanner.SetActive(false);
      }
      if (this.View_GrandPrixInfo)
      {
        this.View_GrandPrixInfo.gameObject.SetActive(true);
        this.View_GrandPrixInfo.ApplyParam(masterDataManager.Instance.UserGrandPrixInfo);
      }
    }
    else
    {
      if (this.Obj_LetsScoutBanner)
      {
        if (masterDataManager.Instance.UserTeamInfo.teamData.memberCount == masterDataManager.Instance.UserTeamInfo.teamData.maxMemberNum)
        {
          this.Obj_LetsScoutBanner.SetActive(false);
        }
        else
        {
          this.Obj_LetsScoutBanner.SetActive(true);
        }
      }
      if (this.View_GrandPrixInfo)
      {
        this.View_GrandPrixInfo.gameObject.SetActive(false);
      }
    }
    if (this.Toggle_GuildBattleBtn)
    {
      if (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
      {
        this.Toggle_GuildBattleBtn.indexValue = 0;
      }
      else if (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.NORMAL_NO_ENTRY)
      {
        this.Toggle_GuildBattleBtn.indexValue = 1;
      }
      else if (_nextMainView == UIScreenGuildTop.MainView.GrandPrixOpen)
      {
        this.Toggle_GuildBattleBtn.indexValue = 5;
      }
      else if (_nextMainView == UIScreenGuildTop.MainView.GrandPrixClose)
      {
        this.Toggle_GuildBattleBtn.indexValue = 4;
      }
      else if (_nextMainView == UIScreenGuildTop.MainView.GVGOpen)
      {
        this.Toggle_GuildBattleBtn.indexValue = 3;
      }
      else
      {
        this.Toggle_GuildBattleBtn.indexValue = 2;
      }
    }
    if (this.Toggle_GuildBattleHeader)
    {
      if (isGrandPrix)
      {
        this.Toggle_GuildBattleHeader.indexValue = 1;
      }
      else
      {
        this.Toggle_GuildBattleHeader.indexValue = 0;
        if (this.Texture_LeftIcon != null && this.Texture_RightIcon != null)
        {
          GuildbattleLeagueData userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(masterDataManager.Instance.UserTeamInfo.teamData.teamRank);
          if (userLeagueData == null)
          {
            userLeagueData = masterDataManager.Instance.GetGuildbattleLeagueData(1);
          }
          // The loaded icon goes to both textures when the asynchronous load completes; unlike
          // ReloadTop, the old textures are not cleared first.
          RsSingleton<RsAssetManager>.Instance.LoadGuildLeagueRankIconAsync(userLeagueData.GuildbattleLeagueId, (Texture2D x) => {
            this.Texture_LeftIcon.mainTexture = x;
            this.Texture_RightIcon.mainTexture = x;
          });
        }
      }
    }
    if (this.Toggle_GuildBG)
    {
      this.Toggle_GuildBG.indexValue = (isGrandPrix ? 1 : 0);
    }
    if (isGrandPrix)
    {
      if (this.Texture_Bg)
      {
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GuildTopBg(-1), (Material x) => this.Texture_Bg.material = x);
      }
      if (this.Texture_Header)
      {
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GuildTopHeader(-1), (Material x) => this.Texture_Header.material = x);
      }
      if (this.Texture_DetailBtn)
      {
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GuildTopDetailBtn(-1), (Material x) => this.Texture_DetailBtn.material = x);
      }
      if (this.Texture_GvgBtnReady)
      {
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GuildTopGvgBtnReady(-1), (Material x) => this.Texture_GvgBtnReady.material = x);
      }
      if (this.Texture_GvgBtnOpen)
      {
        RsSingleton<RsAssetManager>.Instance.LoadAssetAsync<Material>(GVGEventResources.GuildTopGvgBtnOpen(-1), (Material x) => this.Texture_GvgBtnOpen.material = x);
      }
    }
    if (this.Toggle_GuildBattleDetailBtn != null)
    {
      this.Toggle_GuildBattleDetailBtn.indexValue = (isGrandPrix ? 1 : 0);
    }
    // The sky follows the server time string; DateTime.TryParse leaves the default value on
    // failure, whose hour 0 maps to NIGHT. Indices are DAY_TIME 0, SUNSET 1, NIGHT 2, unlike the
    // BG_STATUS order.
    if (this.Toggle_GuildSky)
    {
      DateTime time;
      DateTime.TryParse(masterDataManager.Instance.UserTime.dateTime, out time);
      switch (this.GetBgStatus(time))
      {
        case UIScreenGuildTop.BG_STATUS.DAY_TIME:
          this.Toggle_GuildSky.indexValue = 0;
          break;
        case UIScreenGuildTop.BG_STATUS.NIGHT:
          this.Toggle_GuildSky.indexValue = 2;
          break;
        case UIScreenGuildTop.BG_STATUS.SUNSET:
          this.Toggle_GuildSky.indexValue = 1;
          break;
      }
    }
    if (this.Toggle_GuildBattleMode != null)
    {
      // Mode toggle 3 for UNOPEN, 0 for every other status.
      this.Toggle_GuildBattleMode.indexValue = (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN ? 3 : 0);
    }
    // Start time of the second hope entry; 0 when there are fewer than two entries.
    int secondHopeStartTime = 0;
    if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.battleHopeEntryList != null && masterDataManager.Instance.UserTeamInfo.battleHopeEntryList.Count > 1)
    {
      secondHopeStartTime = masterDataManager.Instance.UserTeamInfo.battleHopeEntryList[1].hopeStartTime;
    }
    bool isRedBack = false;
    string marqueeText = string.Empty;
    int toggleIndex = 2;
    DateTime endTime = default(DateTime);
    DateTime lastTime = DateTime.Now;
    // lastTime becomes the latest start time in the time list, but never earlier than the device
    // clock, because it starts at DateTime.Now.
    List<GuildbattleTimeData> timeList = masterDataManager.Instance.GetGuildbattleTimeList(true);
    foreach (GuildbattleTimeData timeData in timeList)
    {
      DateTime startTime = DateTime.Parse(timeData.StartTime);
      if (lastTime < startTime)
      {
        lastTime = startTime;
      }
    }
    bool isLastBefore = false;
    // isLastBefore holds only with no second hope start time and at least 30 minutes until
    // lastTime. Example: device time 12:00 with a latest start of 20:00 gives 480 minutes, so
    // true.
    if (secondHopeStartTime == 0)
    {
      TimeSpan remaining = lastTime - DateTime.Now;
      if (remaining.TotalMinutes >= 30.0)
      {
        isLastBefore = true;
      }
    }
    // Per-draw defaults: no countdown, already entered, upper text 2; FREE, which no case below
    // handles, keeps them.
    this.m_isCountDownText = false;
    this.m_isAlreadyEntry = true;
    switch (this.m_battleStatus)
    {
      // Open statuses count down to the battle end on the red back, upper text 4.
      case UIScreenGuildTop.BATTLE_STATUS.NORMAL_OPEN:
      case UIScreenGuildTop.BATTLE_STATUS.SELECTION_OPEN:
        this.m_isCountDownText = true;
        endTime = matchingData.BattleEndTime;
        isRedBack = true;
        marqueeText = "ギルドバトル開戦中！";
        toggleIndex = 4;
        break;
      case UIScreenGuildTop.BATTLE_STATUS.NORMAL_READY:
      case UIScreenGuildTop.BATTLE_STATUS.SELECTION_READY:
        this.m_isCountDownText = true;
        // AFTER_MATHING counts down to the matched battle's start and DURING_MATCHING to the
        // scheduled start; AFTER_BATTLE shows results pending on the red back with no marquee
        // text; other sequences count down to the scheduled start.
        if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)
        {
          endTime = matchingData.BattleStartTime;
          toggleIndex = 1;
        }
        else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING)
        {
          endTime = entryInfo.ScheduledBattleStartTime;
          toggleIndex = 1;
        }
        else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.BEFORE_MATCHING)
        {
          // BEFORE_MATCHING uses server time. Results pending comes first: 30 minutes past the
          // scheduled start with no today-history entry for the current entry id; example:
          // scheduled 20:00, server 20:45, no entry gives upper text 5. Then the entry prompt when
          // isLastBefore, then finished when the scheduled hour is before the current hour or it
          // is before 05:00, else a countdown to the scheduled start.
          DateTime nowTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
          if (entryInfo.ScheduledBattleStartTime.AddMinutes(30.0) < nowTime && (entryInfo.guildbattleTodayHistory == null || entryInfo.guildbattleTodayHistory.Find((uGuildbattleData x) => x.guildbattleEntryId == matchingData.guildbattleEntryId) == null))
          {
            this.m_isCountDownText = false;
            marqueeText = "ギルドバトル結果準備中";
            isRedBack = true;
            toggleIndex = 5;
          }
          else if (isLastBefore)
          {
            this.m_isCountDownText = false;
            marqueeText = "ギルドバトルにエントリーしよう！";
            toggleIndex = 3;
          }
          else if (entryInfo.ScheduledBattleStartTime.Hour < nowTime.Hour || nowTime.Hour < 5)
          {
            this.m_isCountDownText = false;
            marqueeText = "本日のギルドバトルは終了しました";
            toggleIndex = 2;
          }
          else
          {
            endTime = entryInfo.ScheduledBattleStartTime;
            toggleIndex = 1;
          }
        }
        else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_BATTLE)
        {
          this.m_isCountDownText = false;
          isRedBack = true;
          toggleIndex = 5;
        }
        else
        {
          endTime = entryInfo.ScheduledBattleStartTime;
          toggleIndex = 1;
        }
        break;
      // No-entry statuses clear m_isAlreadyEntry and show the entry prompt, upper text 3.
      case UIScreenGuildTop.BATTLE_STATUS.NORMAL_NO_ENTRY:
      case UIScreenGuildTop.BATTLE_STATUS.SELECTION_NO_ENTRY:
        this.m_isAlreadyEntry = false;
        marqueeText = "ギルドバトルにエントリーしよう！";
        toggleIndex = 3;
        break;
      case UIScreenGuildTop.BATTLE_STATUS.FINISHED:
        this.m_isCountDownText = false;
        marqueeText = "本日のギルドバトルは終了しました";
        toggleIndex = 2;
        break;
      case UIScreenGuildTop.BATTLE_STATUS.UNOPEN:
        this.m_isCountDownText = false;
        toggleIndex = 6;
        break;
    }
    if (this.Toggle_UpperText != null)
    {
      this.Toggle_UpperText.indexValue = toggleIndex;
    }
    // A countdown draw sets only the timer that matches the upper text; a static draw writes the
    // marquee text unless the red back is on, where the label keeps its old text.
    if (this.m_isCountDownText)
    {
      if (toggleIndex == 1)
      {
        LogHelper.Log(string.Concat("dev_log !!!!! _endTime : ", endTime));
        if (this.Timer_NormalReady != null)
        {
          this.Timer_NormalReady.SetEndTime(endTime);
        }
      }
      else if (toggleIndex == 4 && this.Timer_BattleEnd != null)
      {
        this.Timer_BattleEnd.SetEndTime(endTime);
      }
    }
    else if (!isRedBack && this.Label_StopMarquee != null)
    {
      this.Label_StopMarquee.text = marqueeText;
    }
    // UNOPEN uses the scrolling marquee after one frame: masters and sub-masters get one of two
    // texts by whether memberCount equals limitMaxMemberNum, everyone else the text used at that
    // limit; then the static label is cleared and hidden.
    if (this.ScrollFont_Marquee != null && this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
    {
      yield return null;
      if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
      {
        if (masterDataManager.Instance.UserTeamInfo.teamData.memberCount == masterDataManager.Instance.UserTeamInfo.teamData.limitMaxMemberNum)
        {
          this.ScrollFont_Marquee.text = "ギルドバトル開催までに戦闘力を高めよう！";
        }
        else
        {
          this.ScrollFont_Marquee.text = "ギルドバトル開催までにギルメンを集めよう！";
        }
      }
      else
      {
        this.ScrollFont_Marquee.text = "ギルドバトル開催までに戦闘力を高めよう！";
      }
      this.ScrollFont_Marquee.ReStart();
      if (this.Label_StopMarquee != null)
      {
        this.Label_StopMarquee.text = string.Empty;
        this.Label_StopMarquee.gameObject.SetActive(false);
      }
    }
    if (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
    {
      this.Toggle_SlideWindow.indexValue = 0;
    }
    else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.DURING_MATCHING)
    {
      this.Toggle_SlideWindow.indexValue = 2;
    }
    else if (entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING || entryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
    {
      this.Toggle_SlideWindow.indexValue = 1;
    }
    else
    {
      this.Toggle_SlideWindow.indexValue = 0;
    }
    // Both summaries get the team data and their own battle's guild data on every draw.
    if (this.View_1stBattleMatchingSummary != null)
    {
      this.View_1stBattleMatchingSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
      this.View_1stBattleMatchingSummary.GuildBattleData = masterDataManager.Instance.UserGuildbattleEntryInfo.FirstBattleGuildData;
    }
    if (this.View_2ndBattleMatchingSummary != null)
    {
      this.View_2ndBattleMatchingSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
      this.View_2ndBattleMatchingSummary.GuildBattleData = masterDataManager.Instance.UserGuildbattleEntryInfo.SecondBattleGuildData;
    }
    if (this.Toggle_MarqueeBack != null)
    {
      this.Toggle_MarqueeBack.booleanValue = isRedBack;
    }
    // Join-request badge refreshed with the same rule as in Init.
    if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMasterOrSubGuildMaster(masterDataManager.Instance.UserStatus.playerInfo.userId))
    {
      List<uJoinRequestMember> joinRequestList = masterDataManager.Instance.UserTeamJoinRequestMember.joinRequestList;
      if (joinRequestList != null && joinRequestList.Count > 0)
      {
        this.badgeNotice.gameObject.SetActive(true);
      }
      else
      {
        this.badgeNotice.gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Hours 16–18 give SUNSET, 19–23 and 0–5 NIGHT, 6–15 DAY_TIME. Example: 17:30 gives SUNSET and
  /// 05:59 gives NIGHT.
  /// </summary>
  private UIScreenGuildTop.BG_STATUS GetBgStatus(DateTime time)
  {
    if (time.Hour >= 16 && time.Hour < 19)
    {
      return UIScreenGuildTop.BG_STATUS.SUNSET;
    }
    if (time.Hour >= 19)
    {
      return UIScreenGuildTop.BG_STATUS.NIGHT;
    }
    if (time.Hour >= 6)
    {
      return UIScreenGuildTop.BG_STATUS.DAY_TIME;
    }
    return UIScreenGuildTop.BG_STATUS.NIGHT;
  }

  /// <summary>
  /// Returns true after showing a dialog that leads home when the player's teamId is 0, team info
  /// is null, or the simple team data's id is 0, where missing simple info or team data counts as
  /// 0. Callers then drop the SwitchMainView subscription and stop. While guildWork.IsBackMypage is
  /// set it returns false without checking.
  /// </summary>
  private bool CheckOwnStatus()
  {
    if (masterDataManager.guildWork.IsBackMypage)
    {
      return false;
    }
    LogHelper.Log("dev_log @@@@@ CheckOwnStatus");
    int teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
    uTeamInfo userTeamInfo = masterDataManager.Instance.UserTeamInfo;
    uTeamInfoSimple userTeamInfoSimple = masterDataManager.Instance.UserTeamInfoSimple;
    uTeamDataSimple teamDataSimple = (userTeamInfoSimple != null ? userTeamInfoSimple.teamData : null);
    int simpleTeamId = (teamDataSimple != null ? teamDataSimple.teamId : 0);
    if (teamId == 0 || userTeamInfo == null || simpleTeamId == 0)
    {
      this.m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
      this.m_callback = (int x) => UISupporter.ReqScreenMyPage(null);
      UIDialogMsg.ShowDialog(string.Empty, this.m_dialogMsg, UIDialog.CommandType.OK, this.m_callback, false, UIScreen.Tag.Impotant);
      return true;
    }
    return false;
  }

  /// <summary>
  /// Only shows an information dialog; no entry is made from here.
  /// </summary>
  private void OnClick_Entry()
  {
    UIDialogMsg.ShowDialog(string.Empty, "ギルドバトルに未エントリーです\nギルドバトル詳細より\nエントリーできます\n\n※エントリーできるのはギルドマスター\nまたは副マスターのみとなります", UIDialog.CommandType.OK, (int x) => {
    });
  }

  /// <summary>
  /// Shows a dialog only when the status is UNOPEN; in any other status the click does nothing.
  /// </summary>
  private void OnClick_EntryAu()
  {
    if (this.m_battleStatus == UIScreenGuildTop.BATTLE_STATUS.UNOPEN)
    {
      UIDialogMsg.ShowDialog(string.Empty, "現在ギルドバトルは開催されていません\n開催までお待ちください", UIDialog.CommandType.OK, (int x) => {
      });
    }
  }

  private void OnClick_BattleNotOpen()
  {
    UIDialogMsg.ShowDialog(string.Empty, "ギルドバトル開始まで\nしばらくお待ちください", UIDialog.CommandType.OK, (int x) => {
    });
  }

  private void OnClick_Help()
  {
    UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=6&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
  }

  /// <summary>
  /// Like the other guild-data buttons it starts with CheckOwnStatus; on true it unsubscribes from
  /// battle changes and returns, so nothing opens over the leave dialog.
  /// </summary>
  private void OnClick_GRank()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    RsGUIManager.ReqDialog<UIDialogGuildCurrentGRank>("Guild/UIDialogGuildCurrentGRank", true, (int x) => {
    }, null);
  }

  /// <summary>
  /// Enters the battle screen only while the sequence is IN_PROCESS, raising a barrier first; any
  /// other sequence or a null entry info shows a wait message.
  /// </summary>
  private void OnClick_BattleButton()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    uGuildbattleEntryInfo userGuildbattleEntryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
    if (userGuildbattleEntryInfo != null && userGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.IN_PROCESS)
    {
      RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
      UIScreenGuildBattle.ReqScreenThis();
      return;
    }
    UIDialogMsg.ShowDialog(string.Empty, "開戦までしばらくお待ちください", UIDialog.CommandType.OK, (int x) => {
    });
  }

  /// <summary>
  /// Clears the reload flag so notifications from a ReloadTop triggered inside the menu wait until
  /// it closes; the reload callback skips the poco close once.
  /// </summary>
  private void OnClick_GuildManagement()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    this.m_isStartReloadNotification = false;
    UIDialogGuildMasterMenu masterMenuDialog = RsGUIManager.ReqDialog<UIDialogGuildMasterMenu>("Guild/UIDialogGuildMasterMenu", true, (int x) => this.m_isStartReloadNotification = true, null);
    masterMenuDialog.ReloadCallback = () => {
      this.m_isPocoAccess = false;
      this.ReloadTop();
    };
  }

  /// <summary>
  /// Opens recruit editing for the player's own team when team data exists.
  /// </summary>
  private void OnClick_MemberWantedButton()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    if (masterDataManager.Instance.UserTeamInfo.teamData != null)
    {
      UIDialogGuildMemberWantedEdit memberWantedDialog = RsGUIManager.ReqDialog<UIDialogGuildMemberWantedEdit>("Guild/UIDialogGuildMemberWantedEdit", true, null, null);
      memberWantedDialog.TeamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
    }
  }

  /// <summary>
  /// Marks guildWork for a visit and stores the own team id before opening the profile; on close
  /// the summary is refreshed and, unless CheckOwnStatus reports no guild, the view is redrawn.
  /// </summary>
  private void OnClick_GuildProfile()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    masterDataManager.guildWork.IsVisitLeave = true;
    masterDataManager.guildWork.GuildData.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
    UIDialogGuildProfile profileDialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true, (int x) => {
      if (this.View_GuildSummary)
      {
        this.View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
      }
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
        return;
      }
      this.cb_UpdateMainView();
    }, null);
    profileDialog.IsFromGuildTop = true;
  }

  /// <summary>
  /// Opens the first opponent's profile unless one is already open or the opponent team id is 0;
  /// the close callback clears the guard. The second-opponent handler mirrors it.
  /// </summary>
  private void OnClick_MarchingGuildProfile1()
  {
    if (this.m_isOpenEnemyProf || this.View_1stBattleMatchingSummary.GuildBattleData.teamStatus.teamId == 0)
    {
      return;
    }
    this.m_isOpenEnemyProf = true;
    masterDataManager.guildWork.IsVisitLeave = true;
    UIDialogGuildProfile profileDialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true, (int x) => this.m_isOpenEnemyProf = false, null);
    profileDialog.TeamId = this.View_1stBattleMatchingSummary.GuildBattleData.teamStatus.teamId;
  }

  private void OnClick_MarchingGuildProfile2()
  {
    if (this.m_isOpenEnemyProf || this.View_2ndBattleMatchingSummary.GuildBattleData.teamStatus.teamId == 0)
    {
      return;
    }
    this.m_isOpenEnemyProf = true;
    masterDataManager.guildWork.IsVisitLeave = true;
    UIDialogGuildProfile profileDialog = RsGUIManager.ReqDialog<UIDialogGuildProfile>("Guild/UIDialogGuildProfile", true, (int x) => this.m_isOpenEnemyProf = false, null);
    profileDialog.TeamId = this.View_2ndBattleMatchingSummary.GuildBattleData.teamStatus.teamId;
  }

  /// <summary>
  /// ListTeamId is set to 0 before opening the member list; on close it releases the reload wait,
  /// then either unsubscribes on leave or reloads the top without closing the poco and forces a
  /// redraw.
  /// </summary>
  private void OnClick_GuildMember()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    masterDataManager.guildWork.ListTeamId = 0;
    this.m_isStartReloadNotification = false;
    RsGUIManager.ReqDialog("Guild/UIDialogGuildMember", true, delegate(int x)
    {
      if (this.View_GuildSummary)
      {
        this.View_GuildSummary.TeamData = masterDataManager.Instance.UserTeamInfo.teamData;
      }
      this.m_isStartReloadNotification = true;
      if (this.CheckOwnStatus())
      {
        if (RsSingleton<GuildBattleManager>.Instance != null)
        {
          RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
        }
      }
      else
      {
        this.m_isPocoAccess = false;
        this.ReloadTop();
        this.cb_UpdateMainView();
      }
    }, null, false);
  }

  private void OnClick_GuildMemberTrend()
  {
    RsGUIManager.ReqDialog("Guild/UIDialogGuildUserTrend", true, null, null, false);
  }

  /// <summary>
  /// While the top menu is open, m_isOpenTopMenu blocks SwitchMainView; closing clears it, releases
  /// reload notifications and checks membership without redrawing.
  /// </summary>
  private void OnClick_GuildTopMenu()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    this.m_isOpenTopMenu = true;
    this.m_isStartReloadNotification = false;
    UIDialogGuildTopMenu topMenuDialog = RsGUIManager.ReqDialog<UIDialogGuildTopMenu>("Guild/UIDialogGuildTopMenu", true, (int x) => {
      this.m_isOpenTopMenu = false;
      this.m_isStartReloadNotification = true;
      this.CheckOwnStatus();
    }, null);
    topMenuDialog.ReloadCallback = () => {
      this.m_isPocoAccess = false;
      this.ReloadTop();
    };
  }

  /// <summary>
  /// Only masters and sub-masters get the entry-change dialog, whose Callback forces a redraw;
  /// others see the message stored under GUILDBATTLE_ENTRY_NOT_MASTER.
  /// </summary>
  private void OnClick_MatchingEntry()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    int userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
    if (masterDataManager.Instance.UserTeamInfo.IsUserGuildMaster(userId) || masterDataManager.Instance.UserTeamInfo.IsUserSubGuildMaster(userId))
    {
      UIDialogGuildEntryChange entryChangeDialog = RsGUIManager.ReqDialog<UIDialogGuildEntryChange>("Guild/UIDialogGuildEntryChange", true, (int y) => {
      }, null);
      entryChangeDialog.IsSubTuto = false;
      entryChangeDialog.IsGuildTop = true;
      entryChangeDialog.Callback = new Action(this.cb_UpdateMainView);
      return;
    }
    SimpleMessageData notMasterMessage = masterDataManager.Instance.GetSimpleMessageForKey("GUILDBATTLE_ENTRY_NOT_MASTER");
    UIDialogMsg.ShowDialog(string.Empty, notMasterMessage.Message, UIDialog.CommandType.OK, (int x) => {
    });
  }

  /// <summary>
  /// The detail toggle index set in DrawMainView picks the dialog: 1 opens the grand prix detail
  /// for the current event type, anything else the normal detail. Both check membership on close
  /// and force a redraw through ForcedCallback.
  /// </summary>
  private void OnClick_GVGDetail()
  {
    if (this.CheckOwnStatus())
    {
      if (RsSingleton<GuildBattleManager>.Instance != null)
      {
        RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= new Action(this.SwitchMainView);
      }
      return;
    }
    if (this.Toggle_GuildBattleDetailBtn.indexValue == 1)
    {
      UIDialogGuildGrandPrixDetail grandPrixDetailDialog = RsGUIManager.ReqDialog<UIDialogGuildGrandPrixDetail>("Guild/UIDialogGuildGrandPrixDetail", true, (int x) => this.CheckOwnStatus(), null);
      grandPrixDetailDialog.Boot(0, masterDataManager.Instance.UserGrandPrixBaseInfo.CurrentEventType);
      grandPrixDetailDialog.ForcedCallback = new Action(this.cb_UpdateMainView);
      return;
    }
    UIDialogGuildBattleDetail battleDetailDialog = RsGUIManager.ReqDialog<UIDialogGuildBattleDetail>("Guild/UIDialogGuildBattleDetail", true, (int x) => this.CheckOwnStatus(), null);
    battleDetailDialog.ForcedCallback = new Action(this.cb_UpdateMainView);
  }

  /// <summary>
  /// Clearing CurrentMainView makes SwitchMainView see a change and draw even when the computed
  /// view is the same; it still does nothing while the top menu is open.
  /// </summary>
  private void cb_UpdateMainView()
  {
    LogHelper.Log("dev_log !!!!! cb_UpdateMainView");
    this.CurrentMainView = UIScreenGuildTop.MainView.None;
    this.SwitchMainView();
  }

  /// <summary>
  /// IS_CBT builds show the reward page in a web view; others open the native reward dialog.
  /// </summary>
  private void OnClick_WinsReward()
  {
    if (masterDataManager.Instance.IS_CBT)
    {
      UIDialogWebView.ShowDialog("ギルドバトル報酬", "simpleView/Index?page=GuildBattleReward&isWebViewLaunch=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, false);
      return;
    }
    RsGUIManager.ReqDialog("Guild/UIDialogGuildBattleReward", true, null, null, false);
  }

  /// <summary>
  /// UNOPEN shows a message instead of the schedule dialog.
  /// </summary>
  private void OnClick_Schedule()
  {
    if (masterDataManager.Instance.UserGuildbattleEntryInfo.GuildbattleStatus == uGuildbattleEntryInfo.GB_STATUS.UNOPEN)
    {
      UIDialogMsg.ShowDialog(string.Empty, "現在公開されていません", UIDialog.CommandType.OK, (int x) => {
      });
      return;
    }
    RsUtil.StartCoroutineSafe(this, this.co_FadeToSchedule());
  }

  private IEnumerator co_FadeToSchedule()
  {
    RsGUIManager.ReqDialog("Guild/UIDialogGuildBattleSchedule", true, (int x) => {
    }, null, false);
    yield break;
  }

  private void OnClick_Chat()
  {
    UIPartsTabChat.Create();
  }

  /// <summary>
  /// Reboots the badge with the new unread count and re-initialises the poco instance; does nothing
  /// when the badge is not assigned.
  /// </summary>
  private void OnUnreadCntChange()
  {
    if (this.UnreadBadge)
    {
      this.UnreadBadge.Boot(RsSingleton<ChatManager>.Instance.ChatUnreadCnt);
      UIPartsPocoSystem.PocoInstanceInit();
    }
  }

  /// <summary>
  /// Plays the cancel sound when closing and the accept sound when opening, then flips the drawer
  /// state.
  /// </summary>
  private void OnClick_SlideWindow()
  {
    if (this.DragDrawer_SlideWindow.Opened)
    {
      SoundManager.SePlay(SoundManager.SE_ID._CANCEL, 1f, false);
    }
    else
    {
      SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
    }
    this.DragDrawer_SlideWindow.Opened = !this.DragDrawer_SlideWindow.Opened;
  }

  /// <summary>
  /// Opens the comment editor for the player's own guild.
  /// </summary>
  private void OnClick_GuildComment()
  {
    UIDialogGuildProfileEdit profileEditDialog = RsGUIManager.ReqDialog<UIDialogGuildProfileEdit>("Guild/UIDialogGuildProfileEdit", true, (int x) => {
    }, null);
    profileEditDialog.ProfileEditType = UIDialogGuildProfileEdit.EditType.COMMENT_EDIT;
    profileEditDialog.IsOwn = true;
    profileEditDialog.IsLook = true;
  }

  private void OnClick_GradeNote()
  {
    RsGUIManager.ReqDialog("Guild/UIDialogGuildGradeDescription", true, null, null, false);
  }

  /// <summary>
  /// Three paths by role: an AU-build master and any member get one talk that opens the top menu in
  /// tutorial mode; other masters first get a talk leading to the entry-change dialog, then, after
  /// it closes, a second talk leading to the top menu. The top menu's Callback clears isWaiting,
  /// and the final loop holds until then.
  /// </summary>
  private IEnumerator SubTutorialTalk()
  {
    RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
    RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
    bool isWaiting = true;
    if (masterDataManager.Instance.UserTeamInfo.IsGuildMaster)
    {
      if (masterDataManager.Instance.IS_AU)
      {
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_TOP_CREATE_AU", (int x2) => {
          UIDialogGuildTopMenu topMenuDialog = RsGUIManager.ReqDialog<UIDialogGuildTopMenu>("Guild/UIDialogGuildTopMenu", true, (int y2) => {
          }, null);
          topMenuDialog.IsSubTuto = true;
          topMenuDialog.Callback = () => isWaiting = false;
        }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
        yield return null;
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      }
      else
      {
        // Closing the entry-change dialog ends the first wait and restarts auto-play; its Callback
        // forces a redraw.
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_TOP_CREATE", (int x) => {
          UIDialogGuildEntryChange entryChangeDialog = RsGUIManager.ReqDialog<UIDialogGuildEntryChange>("Guild/UIDialogGuildEntryChange", true, (int y) => {
            isWaiting = false;
            RsSingleton<UISupporter>.Instance.StartAutoPlay();
          }, null);
          entryChangeDialog.IsSubTuto = true;
          entryChangeDialog.Callback = new Action(this.cb_UpdateMainView);
        }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER, true, false, 0f, false);
        yield return null;
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
        while (isWaiting)
        {
          yield return null;
        }
        LogHelper.Log("dev_log @@@@@ TALK_SUB_GUILD_TOP_MASTER_001");
        // Talk state and event data are reset before the second talk, as they were before the
        // first.
        RsSingleton<TalkManager>.Instance.ResetCloseTalk(false, false);
        RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
        isWaiting = true;
        RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_TOP_MASTER_001", (int x2) => {
          UIDialogGuildTopMenu topMenuDialog = RsGUIManager.ReqDialog<UIDialogGuildTopMenu>("Guild/UIDialogGuildTopMenu", true, (int y2) => {
          }, null);
          topMenuDialog.IsSubTuto = true;
          topMenuDialog.Callback = () => isWaiting = false;
        }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.RESET, true, false, 0f, false);
        yield return null;
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      }
    }
    else
    {
      RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_TOP_MEMBER_001", (int x2) => {
        UIDialogGuildTopMenu topMenuDialog = RsGUIManager.ReqDialog<UIDialogGuildTopMenu>("Guild/UIDialogGuildTopMenu", true, (int y2) => {
        }, null);
        topMenuDialog.IsSubTuto = true;
        topMenuDialog.Callback = () => isWaiting = false;
      }, TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER, true, false, 0f, false);
      yield return null;
      RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }
    while (isWaiting)
    {
      yield return null;
    }
  }

  /// <summary>
  /// Screen-level battle state produced by GetStatus; DrawMainView's switch turns it into upper
  /// text, timers and marquee.
  /// </summary>
  private enum BATTLE_STATUS
  {
    NORMAL_OPEN,
    NORMAL_READY,
    NORMAL_NO_ENTRY,
    FREE,
    FINISHED,
    SELECTION_OPEN,
    SELECTION_READY,
    SELECTION_NO_ENTRY,
    UNOPEN
  }

  /// <summary>
  /// Result of GetBgStatus; the Toggle_GuildSky index does not follow this declaration order.
  /// </summary>
  private enum BG_STATUS
  {
    DAY_TIME,
    NIGHT,
    SUNSET
  }

  private enum CURRENT_TIME
  {
    BEFOER_FIRST,
    BEFORE_SECOND,
    AFTER_BATTLE
  }

  /// <summary>
  /// None means nothing drawn yet or a redraw forced by cb_UpdateMainView; SwitchMainView picks one
  /// of the other four.
  /// </summary>
  private enum MainView
  {
    None,
    GVGClose,
    GVGOpen,
    GrandPrixClose,
    GrandPrixOpen
  }
}
