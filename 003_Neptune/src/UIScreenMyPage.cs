/*
 * Runs the home screen's startup, its badge bookkeeping and its notice sequence, all coordinated
 * through flags that coroutines poll once per frame. Init raises an input barrier and closes any
 * open mine quest. It then waits for the page data, which fills the badges, campaign indicators
 * and raid button, and waits again before building the top animation take. OnShown starts
 * StartShowAnim, which calls OnProcShown and so ShowMain. ShowMain waits on isEndFlavor (set by
 * cbSuccessFlavor), isEndShown (set by StartShowAnim) and isSetupMypage (set by cbSuccessMypage),
 * in that order, before it runs the push reward check, the notice chain and the sub tutorial talk.
 * Battle power records flow from CheckIsNewRecord, through the home animation callback, into
 * ExecuteAnimationPower. Slide-badge counts are compared with saved "last seen" counts, which
 * SaveSlideBadgeNum raises once the drawer content is viewed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/** 
 * ホーム画面
 * UIScreenTopから遷移
 */
public partial class UIScreenMyPage : UIScreen
{
  /// <summary>
  /// Its index comes from PVP_BADGE, cast to int in cbSuccessFlavor: PT gives 0, DAILY gives 1 and
  /// NONE gives 2.
  /// </summary>
  [SerializeField]
  private UICompositeToggle togglePvpBadge = null;

  /// <summary>
  /// SetBarrier switches this collider together with the footer's barrier. Init raises it, and
  /// toggleInitFin lowers it unless a sub tutorial is booted. In that case checkSubTutorial lowers
  /// it before the talk starts.
  /// </summary>
  [SerializeField]
  private BoxCollider barrier = null;

  /// <summary>
  /// Init hides it at the start and shows it only when isAnyRaidbossAppear equals 1. The raid list
  /// dialog's close callback shows it again if any assist or owner boss list is non-empty.
  /// </summary>
  [SerializeField]
  private UIButtonTween isRaidButton;            // 超獣！！討伐

  /// <summary>
  /// Init sets this right after cbSuccessMypage runs and the SuccessFlavor wait is started. It can
  /// therefore be true before the flavor data has arrived.
  /// </summary>
  public bool IsLoad = false;			                                // 幕開けに必要なデータのロードが終わっているか
  private readonly float badgeDelayTime = 2.5f;
  [SerializeField]
  private UIViewBattleStatusSummary viewBattleStatusSummary;
  private int m_BattlePower;

  /// <summary>
  /// Holds the sum of unwatched counts from ReloadNewInfo. UpdateSlideBadge compares it with the
  /// saved HomeInfomationLastCount.
  /// </summary>
  private int m_newInfoNum = 0;
  /// <summary>
  /// Holds the latest mission clear count. It is compared with the saved HomeMissionClearLastCount,
  /// and SaveSlideBadgeNum stores it as seen.
  /// </summary>
  private int m_clearMissionNum = 0;

  /// <summary>
  /// Init clears it. UpdateSlideBadge or cbSuccessForClearCount sets it, and the drawer handlers
  /// clear it again after SaveSlideBadgeNum.
  /// </summary>
  [SerializeField]
	private UICompositeToggle badgeSlideNew;			// スライドボタンにバッジ
  [SerializeField]
  private UIBadgeHome BadgeNewInfo;
  [SerializeField]
  private UIBadgeHome BadgePresent;
  [SerializeField]
  private UIBadgeHome BadgeRaid;
  [SerializeField]
  private UIBadgeHome BadgeMission;
  [SerializeField]
  private UIBadgeHome BadgeGuildMember;
  [SerializeField]
  private UIBadgeHome BadgeMessage;
  /// <summary>
  /// ReloadSocial sets its booleanValue. UpdateSlideBadge reads that value as one of the three
  /// reasons to light the slide badge.
  /// </summary>
  [SerializeField]
  private UICompositeToggle BadgeSocial = null;

  [SerializeField]
  private GameObject ObjMain = null;

  /// <summary>
  /// cbSuccessMypage sets its text, colour and font size, choosing by whether the user belongs to a
  /// team.
  /// </summary>
  [SerializeField]
  private UILabel labelGuildName = null;
  /// <summary>
  /// Its Opened state is toggled by OnClick_Drawer or by dragging. That state drives the slide
  /// buttons, the background transition and the moment badge counts are saved as seen.
  /// </summary>
  [SerializeField]
  private UIDragDrawer drawer = null;
  [SerializeField]
  private UIViewColosseumLeagueSummary pvpLeagueSummary;
  [SerializeField]
  private UIScrollStringFont marquee = null;

  /// <summary>
  /// Init sets index 1 by default. A holding-period QuestExp campaign sets 2 and a QuestMoney
  /// campaign sets 3. When both are running, the one later in the campaign list wins.
  /// </summary>
  [SerializeField]
  private UICompositeToggle toggleButtonQuestSakura = null;

  [SerializeField]
  private GameObject iconPvpCampaign = null;

  /// <summary>
  /// Init deactivates these objects whenever the AFTER_SAKURA_FIRST_EVENT sub tutorial is booted.
  /// </summary>
  [SerializeField] private List<GameObject> hideForMeetSakura = null;
  [SerializeField] private GameObject hideForBeforeCampaign = null;

  private string m_tweenId;
  private Hashtable m_ht;

  // アニメーション関連
  private bool initAnimFin = false;                   // ボタンのアニメが終了したか

  /// <summary>
  /// OnDestroy sets this, so a SuccessFlavor wait that finishes after teardown returns from
  /// cbSuccessFlavor without touching the badges. Init resets it.
  /// </summary>
  private bool isFlavorSkip = false;

  [SerializeField]
  private UIPartsMypageGuildButton mypageGuildButton;

  
  // 以下メニュー表示用入り口ボタンに Boxcollider ついてる.
  [SerializeField]
  private UIPanel panelBarrier;
  [SerializeField]
  private UIPanel panelMenu;
  [SerializeField]
  private UITransition transitionBg;
  /// <summary>
  /// Init captures the panel depths here before the drawer can change them. OnClick_Drawer raises
  /// the panels to 1000 and 1001, and menuBgTransitionHideEnd writes these values back.
  /// </summary>
  private int barrierDepth = 0;
  private int menuDepth = 0;

  [SerializeField]
  private UISprite spriteMsgBtn;
  /// <summary>
  /// Init deactivates every entry. AfterModeUnLock plays a chain-break effect on each entry before
  /// hiding it.
  /// </summary>
  [SerializeField]
  private GameObject[] objLockArray;

  [SerializeField]
  private UIWidget loginOneDayWidget = null;

  /// <summary>
  /// UpdateForSlideButton enables or disables every tween in this list together.
  /// </summary>
  [SerializeField]
  private List<UIButtonTween> slideButtonList = null;

  // 戦力表示系
  [SerializeField]
  private GameObject powerUiObject;
  [SerializeField]
  private GameObject powerAnimationRoot;
  [SerializeField]
  private UIAnimationCombatpower animationCombatPowerEffect;
  [SerializeField]
  private AnimationTransformController homeAnimationController;

  /// <summary>
  /// StartShowAnim finds the aura clone by name, and OnHide reactivates it.
  /// </summary>
  GameObject objEffect;
  /// <summary>
  /// OnStart finds this under the AnimatorActor object. ShowMain plays its AnimatorTakeTop's
  /// TopUiAnim.
  /// </summary>
  GameObject take_top;

  /// <summary>
  /// CheckIsNewRecord fills this flag together with oldPower and recordPower. ExecuteAnimationPower
  /// reads all three to animate from the previous power to the new record.
  /// </summary>
  private bool isUpdateRecord = false;
  private int oldPower = 0;
  private int recordPower = 0;
  /// <summary>
  /// Holds the running FinishAnimationPower coroutine, so OnFocusOut can stop it and finish the
  /// animation at once.
  /// </summary>
  private Coroutine coroutineAnimationPower = null;

  /// <summary>
  /// Init captures the prize count here before cbSuccessMypage runs. A different count afterwards
  /// clears the cached present box history.
  /// </summary>
  private int prizeNumBefore = 0;
  /// <summary>
  /// Being static, this outlives the screen instance. When it is true, ShowMain opens the equip
  /// dialog and ExecuteAnimationPower defers; the equip dialog's close callback clears it.
  /// </summary>
  public static bool IsBackToEquip = false;

  private bool isPushSlide = false;
  /// <summary>
  /// cbSuccessMypage sets this. ShowMain waits for it before it starts the notices.
  /// </summary>
  private bool isSetupMypage = false;
  private bool isAlreadyShown = false;
  /// <summary>
  /// StartShowAnim sets this after toggleInitFin has run. ShowMain waits for it before it checks
  /// isSetupMypage.
  /// </summary>
  private bool isEndShown = false;
  /// <summary>
  /// StartShowAnim clears this and toggleInitFin sets it. The show animation loop polls it.
  /// </summary>
  private bool isCompleteShow = false;
  /// <summary>
  /// cbSuccessFlavor sets this. ShowMain waits for it before UpdateSlideBadge, so the badge uses
  /// the reloaded counts.
  /// </summary>
  private bool isEndFlavor = false;
  private int loginBonusIndex = 0;
  private int infoIndex = 0;
  private static int hoge = 0;

  /// <summary>
  /// LoopFlagEffect drives this canvas's fade in and fade out.
  /// </summary>
  [SerializeField] private UICanvasWidgetBase canvasFlagChange = null;
  /// <summary>
  /// Init hides it, and SetNewIcon later shows it when a new world, area or story exists.
  /// </summary>
  [SerializeField] private UITexture questNewIcon = null;
  /// <summary>
  /// OnStart clears it. OnSuccessEventApi turns it on when at least one event banner qualifies.
  /// </summary>
  [SerializeField] private UICompositeToggle flagEventToggle = null;

  [SerializeField]
  private UIBannerSetting Banner;

  [SerializeField] private GameObject objectPvpBadge = null;

  [SerializeField] private UIPartsMyAtom objectMyAtom = null;

  protected override void OnStart()
  {
    base.OnStart();
    // OnStartはフレーム１回のみ実行.
    // 再度、MyStatusから戻った際は通常通りスタートが走る.

    IsLoad = false;
    // Resets only the x offset to zero and keeps the current y and z.
    flagEventToggle.transform.localPosition = new Vector3(0f, flagEventToggle.transform.localPosition.y, flagEventToggle.transform.localPosition.z);

    // ギルドバトル開催中はResFinで準備中の画像が出てしまうため
    if (RsSingleton<GuildBattleManager>.Instance != null)
    {
      // Removing the handler here keeps repeated visits from stacking subscriptions, because
      // ShowMain adds the handler again at its end.
      RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= StartShowNoticeGVG;
    }
    // GameObject.Find only returns active objects. An active AnimatorActor with a Take_Top child
    // must therefore exist, or the next line throws.
    GameObject baseObject = GameObject.Find("AnimatorActor");
    this.take_top = baseObject.transform.Find("Take_Top").gameObject;

    // The banner list is requested only while the Sakura sub tutorial is not booted. Otherwise the
    // toggle simply stays off.
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT) == false)
    {
      //シナリオ追加以降の告知イベント取得
      APIRequestSystemBannerList request = new APIRequestSystemBannerList();
      request.displayPlaceBit = 8;
      // The error callback is empty, so a failed request leaves the flag off.
      APIAgent.Instance.Access<APIResponseSystemBannerList>(request, (response) => 
      {
        OnSuccessEventApi(response.bannerList);
      }, (error) => 
      {
      });
    }
    // The toggle is cleared here. Only OnSuccessEventApi can turn it on.
    flagEventToggle.booleanValue = false;

  }

  private void OnSuccessEventApi(List<APIResponseSystemBannerListData> bannerList)
  {
    // Uses Unity's overloaded null check, so a response that arrives after the screen is destroyed
    // does nothing.
    if (this == null || flagEventToggle == null)
    {
      return;
    }

    List<APIResponseSystemBannerListData> dispEventList = new List<APIResponseSystemBannerListData>();

    foreach (APIResponseSystemBannerListData element in bannerList)
    {
      //各告知イベントの表示時間を見る
      if (!element.IsEventBanner)
      {
        //告知イベント以外はスルー（OP限定告知等など）
        continue;
      }
      // Null times are skipped before the string.Empty comparisons below.
      if (element.displayStartTime == null || element.displayEndTime == null)
      {
        continue;
      }    

      // This is true when the save data has no flag for this banner id. The post-execution branch
      // below needs the flag to be set.
      bool isNotParkEvent = !RsSingleton<SaveDataManager>.Instance.GetNewEventBannerFlag(element.bannerId);

      // DateTime.Parse throws on malformed text, so every banner reaching here needs parseable
      // display and exec times. A banner with only one display time empty fails both branches and
      // is not shown.
      if (element.displayStartTime != string.Empty
        && element.displayEndTime != string.Empty)
      {
        DateTime startDispDate = DateTime.Parse(element.displayStartTime);
        DateTime endDispDate = DateTime.Parse(element.displayEndTime);
        DateTime execStartDate = DateTime.Parse(element.execStartTime);
        DateTime execEndDate = DateTime.Parse(element.execEndTime);      

        // Example: display starts on the 1st, execution ends on the 10th and display ends on the
        // 15th. On the 5th the banner shows. On the 12th it shows only if the save flag for its id
        // is set. On the 16th it does not show.
        if (startDispDate <= DateTime.Now && DateTime.Now <= execEndDate)
        {
          dispEventList.Add(element);
        }
        else if (execEndDate < DateTime.Now && DateTime.Now < endDispDate && isNotParkEvent == false)
        {
          dispEventList.Add(element);
        }
      }
      else if (element.displayStartTime == string.Empty
        && element.displayEndTime == string.Empty)
      {
        // 永続（期間表記なし = ALL 999）でもこちらに来ないように
      }
    }
    string datetime = masterDataManager.Instance.UserTime.dateTime;
    // Any single qualifying banner is enough to turn the toggle on.
    flagEventToggle.booleanValue = dispEventList.Count > 0;
  }

  /// <summary>
  /// ステータス表示前の準備
  /// </summary>
  private void OnPreBattleStatus()
  {
  }

  /// <summary>
  /// ステータス表示処理終了待ち
  /// </summary>
  private void OnAfterBattleStatus()
  {

    // Repeats Init's status refresh once the job and avatar master data has loaded.
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.JOB_ABI_AVATOR,
      () =>
      {
        int jobId = masterDataManager.Instance.UserJob.jobId;
        int jobAvatorId = masterDataManager.Instance.UserJob.jobAvatarId;

        if(viewBattleStatusSummary != null)
        {
          string origin = viewBattleStatusSummary.textMeshTotalBattlePowerNoItalic.text;
          viewBattleStatusSummary.JobId = jobId;
          viewBattleStatusSummary.AvatarId = jobAvatorId;
          viewBattleStatusSummary.Reset();
          // CheckIsNewRecord reads TotalBattlePower, so it runs after the ids are applied and the
          // view is reset.
          CheckIsNewRecord();
        }
      },
      true);
  }

  /// <summary>
  /// Example: saved record 1000, previous 900, new 1200. The label shows 900, the animation is
  /// armed from 900 to 1200, and both saved values become 1200. With a saved record of 0, no
  /// animation runs, but the record is still stored. With a new value of 1100 against a record of
  /// 1200, only prevPower is updated.
  /// </summary>
  private void CheckIsNewRecord()
  {
    int newPower = viewBattleStatusSummary.TotalBattlePower;
    // This local shadows the field of the same name. The field is written through
    // this.recordPower.
    int recordPower = RsSingleton<SaveDataManager>.Instance.localSaveData.recordPower;
    int prevPower = RsSingleton<SaveDataManager>.Instance.localSaveData.prevPower;

    bool isChangeRecord = false;

    LogHelper.Log("dev_log >>>>> " + "recordPower[" + recordPower + "] > newPower[" + newPower + "]");
    if (recordPower > 0 && newPower > recordPower)
    {
      oldPower = prevPower;
      this.recordPower = newPower;
      // The label is set back to the previous power so the effect can count up from it.
      // OnFinishAnimationPower later restores the real total.
      viewBattleStatusSummary.textMeshTotalBattlePowerNoItalic.text = UIViewBattleStatusSummary.GetValueString(prevPower, false, false);
      isChangeRecord = true;
    }

    // The save file is written only when the power changed. The record only ever rises.
    if (prevPower != newPower)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.prevPower = newPower;
      if (recordPower < newPower)
      {
        RsSingleton<SaveDataManager>.Instance.localSaveData.recordPower = newPower;
      }
      RsSingleton<SaveDataManager>.Instance.Save();
    }

    // Every call overwrites the flag, so a later check without a new record drops an animation
    // that was still pending.
    isUpdateRecord = isChangeRecord;
  }

  /// <summary>
  /// Runs from the home take's finish callback, set in Init, and again after the equip dialog
  /// closes.
  /// </summary>
  private void ExecuteAnimationPower()
  {
    if (!isUpdateRecord)
    {
      return;
    }

    // ShowMain opens the equip dialog while this is set. The dialog's close callback clears the
    // flag and calls this method again.
    if (IsBackToEquip)
    {
      return;
    }

    string oldPowerString = UIViewBattleStatusSummary.GetValueString(oldPower, false, false);
    string recordPowerString = UIViewBattleStatusSummary.GetValueString(recordPower, false, false);

    LogHelper.Log("dev_log >>>>> " + "recordPower[" + recordPowerString + "] > oldPower[" + oldPowerString + "]");

    powerAnimationRoot.SetActive(true);
    // IsCancel is true after OnFocusOut calls Cancel. In that case the effect is skipped and the
    // finish step runs at once.
    if (!animationCombatPowerEffect.IsCancel())
    {
      animationCombatPowerEffect.gameObject.SetActive(true);
      RsUtil.Attach(animationCombatPowerEffect.gameObject, powerAnimationRoot);

      animationCombatPowerEffect.Boot(oldPowerString, recordPowerString);

      AnimationTransformController animationController = animationCombatPowerEffect.GetComponent<AnimationTransformController>();
      if (animationController != null && this != null)
      {
        // The finish wait is the controller's Time plus five seconds. For example, a 3 second take
        // finishes after 8 seconds.
        coroutineAnimationPower = RsUtil.StartCoroutineSafe(this, FinishAnimationPower(animationController.Time + 5.0f));
      }
    }
    else
    {
      OnFinishAnimationPower();
    }
  }

  private IEnumerator FinishAnimationPower(float sec)
  {
    // Waits one frame before hiding the static power display.
    yield return null;
    powerUiObject.gameObject.SetActive(false);
    yield return new WaitForSeconds(sec);

    coroutineAnimationPower = null;

    OnFinishAnimationPower();
  }

  /// <summary>
  /// Called when the coroutine ends, when the effect is already cancelled, and from OnFocusOut. The
  /// label always returns to the real total. The mission count request follows only if the effect
  /// was not cancelled.
  /// </summary>
  private void OnFinishAnimationPower()
  {
    if (this != null)
    {
      viewBattleStatusSummary.textMeshTotalBattlePowerNoItalic.text = UIViewBattleStatusSummary.GetValueString(viewBattleStatusSummary.TotalBattlePower, false, false);

      powerUiObject.gameObject.SetActive(true);
      powerAnimationRoot.SetActive(false);

      if (!animationCombatPowerEffect.IsCancel())
      {
        APIRequestMissionNormalClearCount request = new APIRequestMissionNormalClearCount();

        // AccessHidden makes this request without the regular loading dialog.
        APIAgent.Instance.AccessHidden<uMissionClearCount>(request, cbSuccessForClearCount, cbErrorMissionData);
      }
    }
  }

  private void cbSuccessForClearCount(uMissionClearCount res)
  {
    // Runs only while the slide badge is off, so a badge that is already lit stays as it is.
    if (badgeSlideNew.booleanValue == false)
    {
      // Reads the count from masterDataManager rather than from the response object. Example:
      // saved last count 3 and current count 5 turn the badge on.
      int clearMissionNum = masterDataManager.Instance.UserMissionClearCount.MissionClearCount;
      this.BadgeMission.Boot(clearMissionNum);
      m_clearMissionNum = clearMissionNum;

      if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeMissionClearLastCount < m_clearMissionNum)
      {
        badgeSlideNew.booleanValue = true;
      }
    }
  }

  private void cbErrorMissionData(APIError error)
  {
  }

  /// <summary>
  /// スライドボタンの有効無効設定
  /// </summary>
  /// <param name="isEnable"></param>
  private void UpdateForSlideButton(bool isEnable)
  {
    // Every tween in the list gets the same enabled state.
    foreach (UIButtonTween target in slideButtonList)
    {
      UISupporter.SetEnableButtonTween(target, isEnable);
    }
  }

  /// <summary>
  /// UpdateSlideBadge runs once until this is cleared again by Init, CallReloadNewInfo or the
  /// mission dialog's close callback.
  /// </summary>
  private bool isSetBadge = false;

  /// <summary>
  /// スライドボタンのバッジ設定
  /// </summary>
  private void UpdateSlideBadge()
  {
    if (isSetBadge)
    {
      return;
    }
    LogHelper.Log("dev_log >>>>> " + "UpdateSlideBadge");

    // スライドボタンにバッジつける
    bool isBadgeSlideNew = false;

    LogHelper.Log("dev_log >>>>> " + "HomeInfomationLastCount : " + RsSingleton<SaveDataManager>.Instance.localSaveData.HomeInfomationLastCount);
    LogHelper.Log("dev_log >>>>> " + "m_newInfoNum : " + m_newInfoNum);
    LogHelper.Log("dev_log >>>>> " + "HomeMissionClearLastCount : " + RsSingleton<SaveDataManager>.Instance.localSaveData.HomeMissionClearLastCount);
    LogHelper.Log("dev_log >>>>> " + "m_clearMissionNum : " + m_clearMissionNum);

    bool isBadgeSlideInfo = false;
    // Example: saved 2 and current 4 light the badge, while saved 4 and current 4 do not. A
    // current count of 0 never lights it.
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeInfomationLastCount < m_newInfoNum && m_newInfoNum > 0)
    {
      isBadgeSlideInfo = true;
    }
    // ミッション
    bool isBadgeSlideMission = false;
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeMissionClearLastCount < m_clearMissionNum && m_clearMissionNum  > 0)
    {
      isBadgeSlideMission = true;
    }
    // フレンド申請
    bool isBadgeSlideSocial = (isBadgeSlideInfo || isBadgeSlideMission || BadgeSocial.booleanValue);
    if (isBadgeSlideSocial)
    {
      isBadgeSlideNew = true;
    }

    LogHelper.Log("dev_log >>>>> " + "isBadgeSlideNew : " + isBadgeSlideNew);
    badgeSlideNew.booleanValue = isBadgeSlideNew;

    if (isBadgeSlideNew)
    {
      // Starts the badge at zero scale. It then grows to full size over 0.5 seconds after a 0.1
      // second delay.
      badgeSlideNew.transform.localScale = new Vector3(0f, 0f, 1f);
      iTween.ScaleTo(badgeSlideNew.gameObject,
        iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", 0.5f, "delay", 0.1f)
      );
    }

    isSetBadge = true;
  }

  /// <summary>
  /// スライド内バッジの表示数を保存
  /// </summary>
  private void SaveSlideBadgeNum()
  {
    // お知らせ
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeInfomationLastCount < m_newInfoNum)
    {
      // Each saved count is only ever raised. Example: saved 5 and current 3 keep 5, so the badge
      // returns only once a count passes 5.
      RsSingleton<SaveDataManager>.Instance.localSaveData.HomeInfomationLastCount = m_newInfoNum;
    }

    // ミッション
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeMissionClearLastCount < m_clearMissionNum)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.HomeMissionClearLastCount = m_clearMissionNum;
    }

    // フレンド承認
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialNewFriendLastCount < masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialNewFriendLastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt;
    }
    // フレンド申請
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialApplicationLastCount < masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialApplicationLastCount = masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt;
    }
    // パーティ要請
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialSolicitationLastCount < masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt)
    {
      RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialSolicitationLastCount = masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt;
    }
    // A single Save call persists all five counters together.
    RsSingleton<SaveDataManager>.Instance.Save();
  }

  private void UpdateGuildMemberBadge()
  {
    // The badge is hidden first, so teamless users, non-masters and requests that fail or return
    // no joins all leave it hidden.
    BadgeGuildMember.gameObject.SetActive(false);
    if(masterDataManager.Instance.UserTeamInfo == null)
    {
      return;
    } 
    bool isMaster = masterDataManager.Instance.UserTeamInfo.IsGuildMaster ;
    if (!isMaster)
    {
      return;
    }

    APIRequestTeamJoinRequestMember request = new APIRequestTeamJoinRequestMember();
    // Shows the number of pending join requests, only when there is at least one.
    APIAgent.Instance.Access<uTeamJoinRequestMember>(request, delegate (uTeamJoinRequestMember res)
    {
      int joinRequestCount = 0;
      if (res != null && res.joinRequestList != null && res.joinRequestList.Count > 0)
      {
        joinRequestCount = res.joinRequestList.Count;
      }
      if(joinRequestCount > 0)
      {
        BadgeGuildMember.Boot(joinRequestCount);
        BadgeGuildMember.gameObject.SetActive(true);
      }
    }, (e) => { });
  }

  private void OnFinishHomeAnimation()
  {
    // Init assigns this method as the home animation controller's callback.
    ExecuteAnimationPower();
  }

  //バリア
  private void SetBarrier(bool isActive)
  {
    // Switches both this screen's collider and the footer's barrier together.
    this.barrier.gameObject.SetActive(isActive);
    UIFaceFooter.Instance.SetBarrier(isActive);
  }

  protected override IEnumerator Init()
  {
    // Uses Unity's implicit bool conversion to skip a missing reference.
    if(transitionBg)
    {
      transitionBg.gameObject.SetActive(true);
    }

    UIDialogLoadingConnect.SetForceHide();
    SetBarrier(true);
    isFlavorSkip = false;

    // These per-show flags are cleared so ShowMain and UpdateSlideBadge start fresh on every Init.
    isAlreadyShown = false;
    isEndShown = false;
    isSetBadge = false;
    SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM001, 1.0f);
    powerAnimationRoot.SetActive(false);

    UpdateGuildMemberBadge();

    questNewIcon.gameObject.SetActive(false);

    homeAnimationController.Callback = OnFinishHomeAnimation;

    // The slide buttons start matching the drawer's current state.
    UpdateForSlideButton(drawer.Opened);

    // Captures the panel depths before any drawer click can raise them.
    this.barrierDepth = this.panelBarrier.depth;
    this.menuDepth = this.panelMenu.depth;

    animationCombatPowerEffect.Init();

    // The mine quest closure, including its follow-up requests, finishes before the rest of the
    // setup runs.
    yield return StartCoroutine(CloseMineQuest());

    // 超獣！！討伐
    if (isRaidButton != null)
    {
      this.isRaidButton.gameObject.SetActive(false);
    }

    if (badgeSlideNew) badgeSlideNew.booleanValue = false;

    // 上画面
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.JOB_ABI_AVATOR,
      () =>
      {
        // Same status refresh as OnAfterBattleStatus. It may compute and save a new record before
        // the page data arrives.
        int jobId = masterDataManager.Instance.UserJob.jobId;
        int jobAvatorId = masterDataManager.Instance.UserJob.jobAvatarId;

        if (viewBattleStatusSummary != null)
        {
          string origin = viewBattleStatusSummary.textMeshTotalBattlePowerNoItalic.text;
          viewBattleStatusSummary.JobId = jobId;
          viewBattleStatusSummary.AvatarId = jobAvatorId;
          viewBattleStatusSummary.Reset();
          CheckIsNewRecord();
        }
      }, true);


    loginBonusIndex = 0;
    infoIndex = 0;

    // Polls once per frame until UISupporter reports the page data loaded, then runs the setup and
    // breaks.
    while( true )
    {
      if (UISupporter.IsMypageLoad)
      {
        if (objectMyAtom)
        {
          objectMyAtom.Boot();
        }
        if (mypageGuildButton != null)
        {
          mypageGuildButton.SetValue();
        }

        // prizeNumBefore is updated only when the login bonus was not cancelled and the count list
        // exists. cbSuccessMypage compares against it on the next line.
        if (!UISupporter.IsLoginBonusCancel
        && masterDataManager.Instance.Mypage != null
        && masterDataManager.Instance.Mypage.userNewsCountList != null)
        {
          prizeNumBefore = masterDataManager.Instance.Mypage.userNewsCountList.prize;
        }
        cbSuccessMypage();
        // The flavor wait runs as its own coroutine, so Init goes on without it.
        StartCoroutine(SuccessFlavor());
        this.IsLoad = true;

        toggleButtonQuestSakura.indexValue = 1;
        iconPvpCampaign.SetActive(false);

        uBattleTowerUserStatusData statusData = masterDataManager.Instance.BattleTowerUserStatus.battleTowerStatus;
        BattleTowerRankData rankData = masterDataManager.Instance.GetBattleTowerRankData(statusData.rank);

        if (masterDataManager.Instance.CampaignList != null)
        {
          LogHelper.Log(">@>@>@>@> CampaignList Count : " + masterDataManager.Instance.CampaignList.campaignList);

          // Only campaigns in their holding period count. The PvP campaign icon appears only when
          // the user's rank exists and is not in the beginner league.
          foreach (uCampaignData element in masterDataManager.Instance.CampaignList.campaignList)
          {
            if (element.status == uCampaignData.eStatus.HoldingPeriod)
            {
              if (element.type == uCampaignData.eType.QuestExp)
              {
                toggleButtonQuestSakura.indexValue = 2;
              }
              else if (element.type == uCampaignData.eType.QuestMoney)
              {
                toggleButtonQuestSakura.indexValue = 3;
              }

              if (rankData != null && !rankData.IsBeginnerLeague && element.type == uCampaignData.eType.BattleTower)
              {
                iconPvpCampaign.SetActive(true);
              }
            }
          }
        }

        if (pvpLeagueSummary != null)
        {
          pvpLeagueSummary.Rank = (masterDataManager.Instance.BattleTowerUserStatus).battleTowerStatus.rank;
        }

        bool isExistNewTeamBoard = false;
        if (masterDataManager.Instance.Mypage != null && masterDataManager.Instance.Mypage.userNewsCountList != null)
        {
          isExistNewTeamBoard = masterDataManager.Instance.Mypage.userNewsCountList.newUserBbsCnt > 0;
        }

        // 超獣！！討伐
        if (isRaidButton != null)
        {
          // The raid button reads the count list without the null check used above, so the list
          // must be present here.
          isRaidButton.gameObject.SetActive(masterDataManager.Instance.Mypage.userNewsCountList.isAnyRaidbossAppear == 1);
        }

        LogHelper.Log("dev_log >>>>> BadgeRaid : OFF");

        break;
      }
      yield return null;
    }


    // Waits each frame until the loading barrier reports IsLimitShowTime(0.2f). It then hides the
    // barrier and builds the top scene.
    while (true)
    {
      if (UIDialogLoadingBarrier.IsLimitShowTime(0.2f))
      {
        UIDialogLoadingBarrier.HideDialog(0.0f);
        if (RsGUIManager.IsCameraFadeBlackOut() == true)  // UIScreen.Init は CameraIsBlack が true になるまで終わらない。なのでここで呼ぶ
          StartCoroutine(co_FadeUpdate());

        foreach (GameObject item in this.objLockArray)
        {
          item.SetActive(false);
        }

        // サクラ
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT) 
          && masterDataManager.Instance.GetUserJobData((int)masterDataManager.eJobTaskId.Magic) != null)
        {
          // On the Sakura path, with the magic job data present, Init is cancelled and the opening
          // scene plays skipped. The TOP take is not built on this path.
          isInitCancel = true;
          RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_Sakura(isSkip: true);
        }
        else
        {
          ObjMain.SetActive( true );
          AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.TOP);
          // Yields one frame per check while the TOP take preloads.
          while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.TOP))
          {
            LogHelper.Log("IsPreLoading .....");
            yield return null;
          }
          AnimatorTakeTop top = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP) as AnimatorTakeTop;
          top.gameObject.SetActive(true);
        }

        // Refreshes the mission badge from the current clear count, independent of the flavor
        // reload.
        int clearMissionNum = masterDataManager.Instance.UserMissionClearCount.MissionClearCount;
        this.BadgeMission.Boot(clearMissionNum);
        m_clearMissionNum = clearMissionNum;
        // Frees the quest list item prefabs.
        RsGUIManager.ReleasePrefabUI("Quest/UIPartsWorldAreaListItem");
        RsGUIManager.ReleasePrefabUI("Quest/UIPartsWorldStageListItem");
        RsGUIManager.ReleasePrefabUI("Quest/UIPartsWorldQuestListItem");

        SetNewIcon();

        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
        {
          foreach (var obj in hideForMeetSakura)
          {
            obj.gameObject.SetActive(false);
          }
        }

        Debug.LogWarning("@@@@@ campign = " + UISupporter.IsNotLockOpenCampiagn());
        break;
      }

      LogHelper.Log("IsPreLoading .....");
      yield return null;
    }
  }


  #region フラグエフェクト
  enum FLAG_EFFECT
  {
    JOB,
    STORY,
  }

  /// <summary>
  /// Loops fade in, one frame, fade out, then a half second wait. It stops only once the screen
  /// object is destroyed.
  /// </summary>
  IEnumerator LoopFlagEffect(List<int> flagList)
  {
    canvasFlagChange.CanvasIn();

    int loopCount = 0;

    while (true)
    {
      if (this == null)
      {
        yield break;
      }

      yield return RsUtil.StartCoroutineSafe(this, canvasFlagChange.FadeIn());

      yield return null;

      yield return RsUtil.StartCoroutineSafe(this, canvasFlagChange.FadeOut());

      yield return new WaitForSeconds(0.5f);

      loopCount++;
    }
  }
  #endregion

  // MapLoadValue用.
  IEnumerator co_FadeUpdate()
  {
    // Polls each frame until every UI request sequence has ended and the camera is blacked out. It
    // then hides the connecting indicator and stops.
    while (true)
    {
      // マイページ用終端条件は読み込みエラーも応答無しの強制終了もそれ以外のネットワークエラーでも止まるようにしてあります。
      if (UIBase.GetUIBaseReqSequence() == UIBase.eReqSequence.ALLEND && RsGUIManager.IsCameraFadeBlackOut())
      {
        APIAgent.Instance.HideConnectingIndicator();

        yield break;
      }
      yield return null;
    }
  }

  /// <summary>
  /// UIPartsFaceFooter.Instance.CheckNewGetPresentBox() の代わりに所持数指定で実行する
  /// </summary>
  public void ReloadPresentBox()
  {
    if (BadgePresent != null)
    {
      // Shows the prize count from the latest page data, then reloads the footer's system state.
      BadgePresent.Boot(masterDataManager.Instance.Mypage.userNewsCountList.prize);
    }
    UIFaceFooter.Instance.ReloadPocoSystem();
  }

  /// <summary>
  /// メッセージ一覧の所持数を更新
  /// </summary>
  public void ReloadMessageList()
  {
    if (BadgeMessage != null)
    {
      // The message badge shows the count list's newUserBbsCnt.
      BadgeMessage.Boot(masterDataManager.Instance.Mypage.userNewsCountList.newUserBbsCnt);
    }
  }

  /// <summary>
  /// This is the notice menu's close callback, and its argument is ignored. Clearing isSetBadge
  /// lets the next UpdateSlideBadge call recompute from the reloaded counts.
  /// </summary>
  private void CallReloadNewInfo(int x)
  {
    isSetBadge = false;
    ReloadNewInfo();
    ReloadPresentBox();
    ReloadMessageList();
  }

  /// <summary>
  /// お知らせの所持数を更新
  /// </summary>
  public void ReloadNewInfo()
  {
    // Example: unwatched counts 2 and 3 give 5. Without any data the total is 0, which also resets
    // m_newInfoNum.
    int newInfoTotal = 0;
    if (masterDataManager.Instance.UserNotYetInfo != null)
    {
      foreach (uNotYetInfoData data in masterDataManager.Instance.UserNotYetInfo.unwatchedList)
      {
        newInfoTotal += data.unwatchedNum;
      }
    }
    this.BadgeNewInfo.Boot(newInfoTotal);
    this.m_newInfoNum = newInfoTotal;
  }

  /// <summary>
  /// ソーシャルボタンのバッチ更新
  /// </summary>
  public void ReloadSocial()
  {
    // Each of the three counters lights the toggle when it is above zero and above its saved
    // count. When the counts are missing, the toggle turns off.
    bool hasNew = false;
    if (masterDataManager.Instance.UserNewsCountInfo != null)
    {
      // フレンド
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialNewFriendLastCount < masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt && masterDataManager.Instance.UserNewsCountInfo.newFriendApprovalCnt > 0) { hasNew = true; }
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialApplicationLastCount < masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt && masterDataManager.Instance.UserNewsCountInfo.newFriendApplicationCnt > 0) { hasNew = true; }
      // パーティ
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.HomeSocialSolicitationLastCount < masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt && masterDataManager.Instance.UserNewsCountInfo.newTeamSolicitationCnt > 0) { hasNew = true; }
    }
    this.BadgeSocial.booleanValue = hasNew;
  }

  protected override void OnReload()
  {
    // Repeats the status refresh, so returning to the screen can arm a new record animation.
    int jobId = masterDataManager.Instance.UserJob.jobId;
    int jobAvatorId = masterDataManager.Instance.UserJob.jobAvatarId;

    if (viewBattleStatusSummary != null)
    {
      viewBattleStatusSummary.JobId = jobId;
      viewBattleStatusSummary.AvatarId = jobAvatorId;
      viewBattleStatusSummary.Reset();
      CheckIsNewRecord();
    }

    List<APIRequestBase> apilist = new List<APIRequestBase>();
    APIRequestUserNewInfo newInfoRequest = new APIRequestUserNewInfo();
    // The display place value depends on whether the Sakura sub tutorial is booted.
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
    {
      newInfoRequest.displayPlaceBit = 8;
    }
    else
    {
      newInfoRequest.displayPlaceBit = 1;
    }
    apilist.Add(newInfoRequest);

    // On success, the page data is reapplied and the footer badges are rescaled. The error
    // callback is empty.
    APIAgent.Instance.AccessFlavor<uNewInfo>(apilist, delegate (uNewInfo res)
    {
      cbSuccessMypage();
      GameObject face = GameObject.Find("UIFaceFooter");
      if (face != null) face.GetComponent<UIFaceFooter>().UpdateBadgeScale();
    }, (e) => { });


    // 普段はAccessClear通らないので、ここでクリアの減算表示.
    int _missionClearMoveColmun = masterDataManager.Instance.UserMissionClearCount.MissionClearCount;
    // The mission badge updates right away without waiting for the request.
    this.BadgeMission.Boot(_missionClearMoveColmun);
    m_clearMissionNum = _missionClearMoveColmun;

    base.OnReload();
  }
  /// <summary>
  /// Polls each frame until the flavor data is flagged as loaded, then applies it.
  /// </summary>
  private IEnumerator SuccessFlavor()
  {
    while (true)
    {
      if (UISupporter.IsMypageFlavorLoad) break;

      yield return null;
    }

    cbSuccessFlavor();
  }

  private void cbSuccessFlavor()
  {
    if(isFlavorSkip == true)
    {
      return;
    }

    // Refreshes the present, info, social and message badges from the flavor data.
    ReloadPresentBox();
    ReloadNewInfo();
    ReloadSocial();
    ReloadMessageList();

    if (       
         masterDataManager.Instance.LoginNewMsgList != null
      && masterDataManager.Instance.LoginNewMsgList.notificationMessage != null
      && masterDataManager.Instance.LoginNewMsgList.notificationMessage.Count > 0)
    {
      foreach(uNotificationMessageData dataElement in masterDataManager.Instance.LoginNewMsgList.notificationMessage)
      {
        // Only the first entry whose category findType equals 99 sets the message count. Any later
        // match is ignored.
        if(dataElement.category.findType == 99)
        {
          masterDataManager.profileWork.newMessageCnt = dataElement.notification.count;
          break;
        }
      }      
    }

    if (BadgeRaid != null)
    {
      int freeNum = masterDataManager.Instance.RaidbossFreeCount.FreeBpCnt;
      BadgeRaid.Boot(freeNum);

      // The pop-in scale animation runs only when there are free raid points.
      if (freeNum > 0)
      {
        LogHelper.Log("dev_log >>>>> " + "freeNum1 : " + freeNum);
        BadgeRaid.transform.localScale = new Vector3(0f, 0f, 1f);
        iTween.ScaleTo(BadgeRaid.gameObject,
          iTween.Hash("x", 1f, "y", 1f, "islocal", true, "time", 0.5f, "delay", 0.1f)
        );
      }
    }

    masterDataManager.Instance.IsChangedFaceHeader = true;

    // Releases ShowMain's first wait.
    isEndFlavor = true;

    // Precedence runs as follows. An unclaimed point reward gives PT. Otherwise the opened
    // colosseum reward campaign gives DAILY, but only outside the beginner league. Anything else
    // gives NONE.
    var PVP = PVP_BADGE.NONE;

    // 未領取のポイント報酬がある
    bool existReward = RsSingleton<SaveDataManager>.Instance.IsExistBattleTowerPointReward();
    if (existReward)
    {
      PVP = PVP_BADGE.PT;
    }
    else
    {
      bool isBeginner = false;
      var status = masterDataManager.Instance.BattleTowerUserStatus;
      if (status)
      {
        var towerStatus = status.battleTowerStatus;
        if (towerStatus)
        {
          var rankData = masterDataManager.Instance.GetBattleTowerRankData(towerStatus.rank);
          isBeginner = rankData.IsBeginnerLeague;
        }
      }

      var campaign = masterDataManager.Instance.CampaignColosseumReward;
      if (campaign.isOpened && !isBeginner)
      {
        PVP = PVP_BADGE.DAILY;
      }
    }
    togglePvpBadge.indexValue = (int)PVP;
  }

  /// <summary>
  /// The member order sets the toggle index, so reordering it changes which toggle state shows.
  /// </summary>
  private enum PVP_BADGE
  {
    PT,
    DAILY,
    NONE,
  }


  private void cbSuccessMypage()
  {
    // プレゼントボックスの受け取り可能数が変わっていた場合、キャッシュされているプレゼント一覧データの再取得を促す
    int prizeNumAfter = masterDataManager.Instance.Mypage.userNewsCountList.prize;
    // Any change in the prize count drops the cached present box history, so the list is fetched
    // again.
    if (prizeNumBefore != prizeNumAfter)
    {
      APIAgent.InstanceHistory.DeleteForSpan(APIAgentAccessHistory.ID.PRESENT_BOX);
    }

    if (masterDataManager.Instance.UserTeamInfo != null && masterDataManager.Instance.UserTeamInfo.teamData != null)
    {
      if (labelGuildName)
      {
        // Team members see the team name in yellow at size 22. Anyone without a team sees the
        // fixed label in grey at size 24.
        this.labelGuildName.text = masterDataManager.Instance.UserTeamInfo.teamData.teamName;
        // #fbd101
        this.labelGuildName.color = new Color32(0xfb, 0xd1, 0x01, 0xFF);
        this.labelGuildName.fontSize = 22;
      }
    }
    else
    {
      if (labelGuildName)
      {
        this.labelGuildName.text = "無所属";
        // #eeeeee
        this.labelGuildName.color = new Color32(0xEE, 0xEE, 0xEE, 0xFF);
        this.labelGuildName.fontSize = 24;
      }
    }

    // Releases ShowMain's third wait.
    isSetupMypage = true;

    //BlockListに登録する
    RsSingleton<RsGUIBlocker>.Instance.RegisterBolockList(masterDataManager.Instance.Mypage.accessControlStatusList);
  }

  //BaseScreenInit関係ない画面へ遷移用
  private IEnumerator PlayTutorialStoryMode(Action Callback)
  {
    // Keeps a barrier up for three seconds before the story mode dialog opens. The callback runs
    // when the dialog closes.
    RsGUIManager.ShowBarrier(false);
    yield return new WaitForSeconds(3.0f);
    RsGUIManager.HideBarrier(false);
    RsGUIManager.ReqDialog("Tutorial/UIDialogTutorialStoryMode", false, (x) =>
    {
      if (Callback != null)
      {
        Callback();
      }
    });
  }

  /// <summary>
  /// Finishes the footer's setup before reporting the failure to the base screen.
  /// </summary>
  private void cbErrorMypage()
  {
    UIFaceFooter.Instance.FinishInitialize();
    base.InitFailed();
  }

  void EndAnimation()
  {
  }

  public void OnClick_ClosePopUpDialog()
  {
    // Closing the notice menu triggers CallReloadNewInfo, which reloads the badge counts and
    // re-arms the slide badge.
    System.Action<int> act = new System.Action<int>(CallReloadNewInfo);
    RsGUIManager.ReqDialog<UIDialogNoticeMenu>("UIDialogNoticeMenu", true, act, null);
    CloseDrawer();
  }

  void OnProcShown()
  {
    LogHelper.Log("dev_log !!!!! OnProcShown");

    // Marks the screen as shown and starts ShowMain on a coroutine that is stopped if the object
    // goes away.
    this.isAlreadyShown = true;
    RsUtil.StartCoroutineSafe(this, ShowMain());
  }

  void SetMarquee()
  {
    // The first matching branch wins. The server ticker list is used only after both movie flags
    // are detected; otherwise a fixed hint is chosen by tutorial state.
    if (APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE) && APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE_AFTER))
    {
      var tickerTextList = masterDataManager.Instance.UserMarquee.MarqueeTextList;
      marquee.SetTextList(tickerTextList);
    }
    else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_COLOSSEUM))
    {
      marquee.text = "闘技場で聖剣エクスカリバーを獲得しよう！";
    }
    else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
    {
      marquee.text = "ワールドクエストへサクラを探しに行こう！";
    }
    else if (RsSingleton<TutorialManager>.Instance.GetSubTutorialFlag(TutorialManager.SUB_TUTORIAL_FLAG.COLOSSEUM_COMPLETE_INTRO))
    {
      marquee.text = "闘技場で聖剣エクスカリバーを獲得しよう！";
    }
    else
    {
      marquee.text = "闘技場ルーキーリーグをクリアして聖剣エクスカリバーを手に入れよう！";
    }
    // Restarts the scroll so the new text starts from the beginning.
    marquee.ReStart();
  }

  IEnumerator ShowMain()
  {
    masterDataManager.Instance.IsMypageChanged = true;

    AnimatorTakeTop _top = this.take_top.GetComponent<AnimatorTakeTop>();
    float timer = 0.0f;
    // The top UI takes 2 seconds after arriving from the top screen and 0.8 seconds from anywhere
    // else.
    if (RsGUIManager.PreviousScreen == typeof(UIScreenTop))
    {
      timer = 2.0f;
    }
    else
    {
      timer = 0.8f;
    }

    _top.TopUiAnim(timer);

    // toggleInitFin runs 0.6 seconds after the top UI animation: 2.6 seconds from the top screen,
    // otherwise 1.4 seconds. Unity's Invoke looks the method up by name, so renaming toggleInitFin
    // breaks this call without a compile error.
    Invoke("toggleInitFin", timer + 0.3f + 0.3f);

    LogHelper.Log("dev_log >>>>> D");
    // The three waits run in a fixed order: flavor data, then the show animation, then page setup.
    while (!isEndFlavor)
    {
      yield return null;
    }
    UpdateSlideBadge();

    LogHelper.Log("dev_log >>>>> E");
    while (!isEndShown)
    {
      yield return null;
    }

    LogHelper.Log("dev_log >>>>> F");
    while (!isSetupMypage)
    {
      yield return null;
    }

    LogHelper.Log("dev_log >>>>> G");
    // The push reward check finishes before the home notices start.
    yield return RsUtil.StartCoroutineSafe(this, co_CheckPushSendReward());

    // ホーム告知表示
    yield return RsUtil.StartCoroutineSafe(this, ShowNotice());

    bool isLoginOneDay = RsSingleton<SaveDataManager>.Instance.localSaveData.isLoginOneDay;

    //=============================================================================
    // チュートリアル
    //=============================================================================
    checkSubTutorial(timer);
    // Reopens the equip dialog when the previous visit left through it.
    if (IsBackToEquip)
    {
      OnClick_Equip();
    }

    // Subscribes the guild battle notice handler only after the startup notices have finished.
    RsSingleton<GuildBattleManager>.Instance.OnChangeCallback += StartShowNoticeGVG;
  }

  protected override void OnDestroy()
  {
    // Set before base teardown, so a flavor wait that finishes late skips its badge updates.
    isFlavorSkip = true;

    base.OnDestroy();

    AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);

    // Guarded because the manager's Instance can be null here.
    if (RsSingleton<GuildBattleManager>.Instance != null)
    {
      RsSingleton<GuildBattleManager>.Instance.OnChangeCallback -= StartShowNoticeGVG;
    }
  }

  /// <summary>
  /// スタミナプッシュ送信＿ログイン時に期間が有効な場合は期間の抽選をかける
  /// </summary>
  private IEnumerator co_CheckPushSendReward()
  {
    // Returns early unless the push campaign and its data are present.
    if (masterDataManager.Instance.CampaignPushSned == null)
    {
      yield break;
    }

    if (masterDataManager.Instance.CampaignPushSned.campaignData == null)
    {
      yield break;
    }

    // StartAutoPlay and FinishAutoPlay bracket the whole check.
    RsSingleton<UISupporter>.Instance.StartAutoPlay();

    DateTime _nowTime = DateTime.Now;
    DateTime _parsedTime;

    DateTime _endTime = _nowTime;
    if (DateTime.TryParse(masterDataManager.Instance.CampaignPushSned.campaignData.execEndTime, out _parsedTime))
    {
      _endTime = _parsedTime;
    }

    DateTime _weekEndTime = _nowTime;
    if (DateTime.TryParse(masterDataManager.Instance.CampaignPushSned.campaignData.weekEndTime, out _parsedTime))
    {
      _weekEndTime = _parsedTime;
    }

    DateTime _saveEndTime = _nowTime;
    // An empty or unparseable saved week end falls back to the current time. The same fallback
    // applies to the end time and week end parsed above.
    if (!RsUtil.IsNullOrEmpty(RsSingleton<SaveDataManager>.Instance.localSaveData.pushSendCampaignWeekEndTime)
      && DateTime.TryParse(RsSingleton<SaveDataManager>.Instance.localSaveData.pushSendCampaignWeekEndTime, out _parsedTime))
    {
      _saveEndTime = _parsedTime;
    }

    TimeSpan _timeEnd = _endTime - _nowTime;
    TimeSpan _saveSpan = _weekEndTime - _saveEndTime;

    // The reward is requested while the campaign is running and the week end differs from the one
    // already saved. Example: with tomorrow's end and a new Sunday week end against last Sunday's
    // saved value, the request is made. After saving, the difference is zero until the week end
    // value changes.
    if (_timeEnd.TotalMinutes > 0 && _saveSpan.TotalMinutes > 0)
    {
      // The loading dialog stays hidden for the two requests and is turned back on afterwards.
      APIAgent.Instance.ShowLoadingDialog = false;

      APIRequestCampaignPushSendSettingReward _request = new APIRequestCampaignPushSendSettingReward();
      yield return APIAgent.Instance.Access<uCampaignPushSnedReward>(
        _request,
        (uCampaignPushSnedReward res) => { }, (e) => { });

      // プレゼント情報を更新
      APIRequestUserMypage request = new APIRequestUserMypage();
      // Fetches the page data again so the present badge includes the reward.
      yield return APIAgent.Instance.Access<uMypage>(
        request,
        (uMypage res) => { this.ReloadPresentBox(); }, (e) => { });

      APIAgent.Instance.ShowLoadingDialog = true;

      // The saved week end blocks a second reward request in the same week.
      RsSingleton<SaveDataManager>.Instance.localSaveData.pushSendCampaignWeekEndTime = masterDataManager.Instance.CampaignPushSned.campaignData.weekEndTime;
      RsSingleton<SaveDataManager>.Instance.Save();
    }
    yield return null;

    RsSingleton<UISupporter>.Instance.FinishAutoPlay();
  }

  private IEnumerator CloseMineQuest()
  {
    // Fetches the mine top before the world state is read from masterDataManager.
    yield return APIAgent.Instance.AccessMineTop_FromMypage(
      (uMineQuestList res) => { }, (e) => { Debug.Log("CLOSE MINE ACCESS ERROR!!!!!!!!!!!!!"); });

    uMineQuestList questList = masterDataManager.Instance.MineQuestList;
    uWorldStatus worldStatus = (questList != null) ? questList.worldStatus : null;
    bool isOpen = (worldStatus != null) ? (worldStatus.openFlg == 1) : false;

    // When the world is open, the stored rewards are sent with status, card, item and time
    // refreshes. The stored list is cleared and saved only on success, and the mine is then
    // reinitialised.
    if (isOpen)
    {
      List<APIRequestBase> requestList = new List<APIRequestBase>();

      APIRequestMineQuestSaveTimeOver request = new APIRequestMineQuestSaveTimeOver();
      request.SetRewardList(RsSingleton<SaveDataManager>.Instance.MineGetRewardList);

      request.actionType = 72;
      request.questId = masterDataManager.Instance.MineLoopQuestId.firstQuestId;
      request.stepList = null;
      request.stepCount = 0;

      requestList.Add(request);
      requestList.Add(new APIRequestUserStatus());
      requestList.Add(new APIRequestCardList());
      requestList.Add(new APIRequestItemList());
      requestList.Add(new APIRequestSystemGetTime());

      yield return APIAgent.Instance.Access<APIResponseBase>(
        requestList,
        (APIResponseBase res) =>
        {
          RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
          RsSingleton<SaveDataManager>.Instance.Save();
          UIMine.Init();
        },
        (APIError error) => { });
    }
    else if (RsSingleton<SaveDataManager>.Instance.MineGetRewardList.Count > 0)
    {
      // When the world is closed, any stored rewards are discarded.
      RsSingleton<SaveDataManager>.Instance.MineGetRewardListClear();
      RsSingleton<SaveDataManager>.Instance.Save();
    }
  }

  void OnClick_LoginOneDayButton()
  {
    UIDialogWebView.ShowDialog
     ("2日目ログボ告知",
       "information/InformationView/?infoId=43&isWebViewLaunch=1",
       UIDialog.CommandType.OK);
  }

  void OnClick_RareRaidEventButton()
  {
    
    UIDialogWebView.ShowDialog
     ("緊急指令Top",
       "simpleView/Index?page=RareRaidbossTop&isWebViewLaunch=1",
       UIDialog.CommandType.OK);
  }

  #region チュートリアル.

  private bool IsBootSubTutorialGotoQuest
  {
    get
    {
      // True only when both quest sub tutorials are booted.
      if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_GOTO_QUEST) 
       && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_QUEST_FIRST_GO_QUEST))
      {
        return true;
      }

      return false;
    }
  }
  private bool IsBootSubTutorial
  {
    get 
    {
      // Either the colosseum sub tutorial or the full quest pair counts as a booted sub tutorial.
      if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_COLOSSEUM) 
        || IsBootSubTutorialGotoQuest)
      {
        return true;
      }

      return false;
    }
  }

  /// <summary>
  /// SubTutorial確認
  /// </summary>
  /// <param name="timer"></param>
  private void checkSubTutorial(float timer)
  {
    // Lowers the barrier early so the talk can be used. toggleInitFin then leaves the barrier
    // alone, because IsBootSubTutorial still holds.
    if (IsBootSubTutorial)
    {
      SetBarrier(false);
      SubTutorialTalk();

      // EndTutorialを待つ必要がないのでここでreturnしなくてOK
    }
  }

  /// <summary>
  /// ロードが終わったが、inputを切らないといけない。
  /// </summary>
  void toggleInitFin()
  {
    // Runs once per show, since StartShowAnim clears initAnimFin.
    if(initAnimFin)
    {
      return;
    }
    // Marks the init animation done, so a second Invoke within the same show returns early.
    initAnimFin = true;

    SetMarquee();

    // With a sub tutorial booted, the barrier was already lowered by checkSubTutorial.
    if (!IsBootSubTutorial)
    {
      SetBarrier(false);
    }

    // Releases the wait loop in StartShowAnim.
    isCompleteShow = true;
  }

  /// <summary>
  /// 重要インフォ
  /// </summary>
  /// <param name="_infoId"></param>
  /// <param name="Callback"></param>
  void OpenImportantInfoWebView(int _infoId, Action Callback)
  {
    // The callback runs when the web view dialog closes, which lets callers wait on it.
    string url = "information/InformationView/?infoId=" + _infoId + "&isWebViewLaunch=1";
    UIDialogWebView webview = UIDialogWebView.ShowDialog(
      "お知らせ"
       , url
       , UIDialog.CommandType.OK
       , (x) =>
       {
         if (Callback != null)
           Callback();
       });
  }

  /// <summary>
  /// 本日のキャンペンWebView
  /// </summary>
  /// <param name="Callback"></param>
  void OpenNewInfoWebView(Action Callback)
  {
    // The unwatched count is zeroed before ReloadNewInfo recounts the badge.
    if(masterDataManager.Instance.UserNewInfo != null)
    {
      masterDataManager.Instance.UserNewInfo.unwatchedNum = 0;
    }

    ReloadNewInfo();
    string url = "simpleView/Index?page=TodayCampaignList&isWebViewLaunch=1&displayPlaceBit=";
    // 「本日のキャンペーン / 最新のお知らせ」をサクラ登場前に表示する場合は、そのことを明示する為表示場所を追加
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(
      TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
    {
      url += "8";
    }
    else
    {
      url += "1";
    }
    UIDialogWebView webview = UIDialogWebView.ShowDialog(
      "キャンペーン"
       , url
       , UIDialog.CommandType.OK
       , (x) =>
       {
         if (Callback != null)
           Callback();
       });
  }

  protected override void OnShown()
  {
    base.OnShown();

    // Starts the show animation on a coroutine that stops with this object.
    RsUtil.StartCoroutineSafe(this, StartShowAnim_Co());
  }

  private IEnumerator StartShowAnim_Co()
  {
    // AutoPlay stays on for the whole show animation.
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    yield return RsUtil.StartCoroutineSafe(this, StartShowAnim());
    RsSingleton<UISupporter>.Instance.FinishAutoPlay();
  }

  private IEnumerator StartShowAnim()
  {
    // Both flags are cleared so toggleInitFin and the wait below can run again on every show.
    isCompleteShow = false;
    initAnimFin = false;

    AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.TOP, 0);
    AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.TOP, EndAnimation);
    // Hides the loading barrier with a half second fade.
    UIDialogLoadingBarrier.HideDialog(0.5f);
    UIFaceFooter.Instance.FinishInitialize();

    objEffect = GameObject.Find("AnimatorCommon_Aura(Clone)");
    OnProcShown();

    // Waits until the delayed toggleInitFin has run.
    while (isCompleteShow == false)
    {
      yield return null;
    }

    isEndShown = true;
  }

  /// <summary>
  /// 世界・戦国・島のnewフラグ管理
  /// 例：世界　New
  ///     世界島　 Default
  ///     世界内新登場ストーリー New
  ///     
  ///     どんな組み合わせでも一度表示したらNewが消えるように
  ///          FirstWorldStoryMap
  /// </summary>
  private void SetNewIcon()
  {
    UISupporter.QusetType = BattleManager.QUEST_TYPE.WORLD;

    bool isNewWorld      = false;
    bool isNewStory      = false;

    isNewWorld = UISupporter.IsNewAddWorld() || UISupporter.IsNewAddArea();

    isNewStory = UISupporter.IsNewAddStory();

    bool isActiveNewIcon = false;

    // The icon shows when any of a new world, a new area or a new story exists.
    if (isNewWorld || isNewStory)
    {
      isActiveNewIcon = true;
    }

    Debug.LogWarning("@@@@ isNewWorld = " + isNewWorld + ", isNewStory =" + isNewStory + ", isActiveNewIcon = " + isActiveNewIcon, false);

    questNewIcon.gameObject.SetActive(isActiveNewIcon);
  }

  #endregion

  #region 開始.

  /// <summary>
  /// ホームメニュー非表示のメイン.
  /// </summary>
  protected override void OnHideNextShownBefore()
  {
    base.OnHideNextShownBefore();

    // Takeが設定されていない場合は、AnimatorManager.HideAnimator()を呼ぶとAssertが出る
    if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
    {
      // Hides the take and leaves its stage before the next screen shows.
      AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
      AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
    }
  }

  /// <summary>
  /// ホームメニュー非表示後.
  /// </summary>
  protected override void OnHide()
  {
    if(objEffect != null)
    {
      // Reactivates the aura object found in StartShowAnim.
      objEffect.SetActive(true);
    }

    masterDataManager.Instance.IsMypageChanged = true;

    // Takeが設定されていない場合は、AnimatorManager.HideAnimator()を呼ぶとAssertが出る
    if (AnimatorManager.CurrentTakeName == AnimatorManager.TAKE_NAME.TOP)
    {
      AnimatorManager.HideAnimator(AnimatorManager.TAKE_NAME.TOP);
      AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.TOP);
    }
  }

  protected override void OnFocusOut()
  {
    // Stops the idle top take from counting as focused while another UI is in front.
    AnimatorTakeTop top = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP) as AnimatorTakeTop;
    if (top)
    {
      top.InFocus = false;
    }

    // Cancelling first makes OnFinishAnimationPower skip the mission request. Stopping the
    // coroutine and finishing at once restores the real power label.
    animationCombatPowerEffect.Cancel();
    if (coroutineAnimationPower != null)
    {
      RsUtil.StopCoroutineSafe(this, coroutineAnimationPower);
      coroutineAnimationPower = null;
      OnFinishAnimationPower();
    }
  }

  protected override void OnFocusIn()
  {
    // サブメニューでアイテムを使用した場合があるため、プレゼント一覧は常に更新する
    ReloadPresentBox();

    AnimatorTakeTop top = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP) as AnimatorTakeTop;
    if (top)
    {
      top.InFocus = true;
      // Called only when the top take was found.
      top.AnimationIdle();
    }

    // UpdateSlideBadge does nothing unless isSetBadge was cleared while the screen was out of
    // focus.
    UpdateSlideBadge();
  }

  #endregion
  #region ボタン押下.

  /// <summary>
  /// 城の宴
  /// </summary>
  public void OnClick_Castle()
  {
    RsGUIManager.ReqScreen("Town/UIScreenCastleTop", true, false, false, null);
  }

  private void OnClick_Quest()
  {
    // Returns at once when CheckGotoTerminal(2) reports true.
    if (UISupporter.CheckGotoTerminal(2))
      return;

    Action act = delegate
    {
      RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
      if (RsGUIManager.ReqDialog("QuestUI/UIDialogWorldSelect", true, null, null) != null)
      {
        // EndTakeName is cleared only when the world select dialog was actually created.
        RsSingleton<AnimatorEditorController>.Instance.EndTakeName = string.Empty;
      }
    };

    var tutorialId = TutorialManager.SUB_TUTORIAL_ID.AFTER_GOTO_QUEST;
    // While the quest sub tutorial is booted, it is ended on the server before the dialog opens.
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(tutorialId))
    {
      RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(tutorialId, () =>
      {
        act();
      });
    }
    else
    {
      act();
    }
  }

  private void OnClick_Colosseum()
  {
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_COLOSSEUM))
    {
      // The sub tutorial path plays the after-colosseum opening scene from AccessMonitor's
      // callback instead of opening the colosseum screen.
      UISupporter.AccessMonitor(101025, () =>
      {
        var isSkip = false;
        RsSingleton<TutorialManager>.Instance.PlayTakeOpeningScene_AfterColosseum(isSkip);
      });
    }
    else
    {
      masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

        System.Action<UIScreenColosseumTop> act = delegate (UIScreenColosseumTop screen)
        {
          // The colosseum screen plays its logo animation when opened from here.
          screen.IsLogoAnim = true;
        };

        RsGUIManager.ReqScreen<UIScreenColosseumTop>("Colosseum/UIScreenColosseumTop", true, false, false, act);
      });
    }

  }

  private void OnClick_Status()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // The status mode is set only when the async screen request is accepted.
        if (RsGUIManager.ReqScreenAsync("UIScreenMyStatus", true, false))
        {
          masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;
        }
      });
  }

  private void OnClick_Present()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ReqDialog("Others/UIDialogPresentBox", true);
      });
  }

  /// <summary>
  /// メニューが出ていたら閉じる
  /// </summary>
  private void CloseDrawer()
  {
    // Does nothing when the drawer is already closed.
    if (drawer.Opened)
    {
      drawer.Opened = false;
    }
  }

  /// <summary>
  /// プロフィール
  /// </summary>
  private void OnClick_ProfileButton()
  {
    // The profile dialog reads its target from profileWork, so the target is set to the current
    // user first.
    masterDataManager.profileWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

    RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
    CloseDrawer();
  }

  public void OnClick_RankingButton()
  {
    // When IS_AU is set, only the message dialog shows and the drawer stays open.
    if (masterDataManager.Instance.IS_AU)
    {
      UIDialogMsg.ShowDialog(
                string.Empty,
                "現在公開されていません",
                UIDialog.CommandType.OK,
                (x) => { });
    }
    else
    {
      RsGUIManager.ReqDialog("UIDialogRankingTop", true);
      CloseDrawer();
    }
  }

  private void OnClick_Notice()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        RsGUIManager.ReqDialog("Others/UIDialogNotice", true);
      });
  }

  private void OnClick_BiginerMission()
  {
  }
  private void OnClick_NormalMission()
  {
    // The close callback re-arms the slide badge and reloads the mission count.
    RsGUIManager.ReqDialog<UIDialogMissionTop>("Mission/UIDialogMissionTop",
    true,
    x =>
    {
      isSetBadge = false;
      int clearMissionNum = masterDataManager.Instance.UserMissionClearCount.MissionClearCount;
      this.BadgeMission.Boot(clearMissionNum);
      m_clearMissionNum = clearMissionNum;
    },
    null);
    CloseDrawer();
  }

  private void OnClick_Raid()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // Shows the loading barrier without delay before the raid list request.
        UIDialogLoadingBarrier.ShowDialog(0);

        APIRequestRaidbossList request = new APIRequestRaidbossList();

        APIAgent.Instance.Access<uUserRaidbossList>(
          request,
        (uUserRaidbossList res) =>
        {
          Action<int> callbackRaidList = delegate (int x)
          {
            if (this.isRaidButton)
            {
              var raidList = masterDataManager.Instance.UserRaidbossList.raidbossList;
              // A null list counts as zero. Example: no rare assists but two area owner bosses
              // still make the button active.
              int rareAssistCount = raidList.rareRaidList.assistRaidboss == null ? 0 : raidList.rareRaidList.assistRaidboss.Count;
              int areaAssistCount = raidList.areaRaidList.assistRaidboss == null ? 0 : raidList.areaRaidList.assistRaidboss.Count;

              int rareOwnerCount = raidList.rareRaidList.ownerRaidboss == null ? 0 : raidList.rareRaidList.ownerRaidboss.Count;
              int areaOwnerCount = raidList.areaRaidList.ownerRaidboss == null ? 0 : raidList.areaRaidList.ownerRaidboss.Count;

              bool isActive = rareAssistCount > 0 || areaAssistCount > 0 || rareOwnerCount > 0 || areaOwnerCount > 0;

              this.isRaidButton.gameObject.SetActive(isActive);
            }
            if (this.BadgeRaid)
            {
              int freeNum = masterDataManager.Instance.RaidbossFreeCount.FreeBpCnt;
              LogHelper.Log("dev_log >>>>> " + "freeNum2 : " + freeNum);
              // Refreshes the free point badge without the pop-in animation.
              this.BadgeRaid.Boot(freeNum);
            }
          };

          RsGUIManager.ReqDialog("QuestUI/UIDialogRaidList", true, callbackRaidList);
        }, (e) => { });
      });
  }

  private void OnClick_Equip()
  {

    LogHelper.Log("dev_log >>>>> " + "OnClick_Equip");
    RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
    // Sets the regular deck mode and the from-top flag before the equip dialog opens.
    masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;
    masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
    masterDataManager.statusWork.isFromTop = true;

    // Runs when the equip dialog closes. It refreshes the status and checks for a record. It
    // clears IsBackToEquip so ExecuteAnimationPower can proceed, then resets the effect and plays
    // it.
    Action<int> act = delegate (int x)
    {
      int jobId = masterDataManager.Instance.UserJob.jobId;
      int jobAvatorId = masterDataManager.Instance.UserJob.jobAvatarId;

      if (UIPartsMyAtom.Instance != null)
      {
        // Tells the atom parts that the equipment may have changed.
        UIPartsMyAtom.Instance.IsEquipChange = true;
      }

      if (viewBattleStatusSummary != null)
      {
        viewBattleStatusSummary.JobId = jobId;
        viewBattleStatusSummary.AvatarId = jobAvatorId;
        viewBattleStatusSummary.Reset();
        CheckIsNewRecord();
        IsBackToEquip = false;

        // アニメーション系初期化.
        animationCombatPowerEffect.Init();
        // ステータス画面から戻ってきた際の戦力ポップ.
        ExecuteAnimationPower();
      }
    };

    RsGUIManager.ReqDialog<UIDialogEquipMyPage>("UIDialogEquipMyPage", true, act, null);
  }

  private void OnClick_Smith()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
      });
  }

  private void OnClick_Material()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // Requests the material screen after all master data has loaded.
        RsGUIManager.ReqScreen("UIScreenMaterial2", true);
      });
  }

  //===========================================================================
  // スライドボタン
  //===========================================================================

  private void OnClick_Drawer()
  {
    // Toggles Opened, then passes its negation to the slide buttons.
    isPushSlide = true;

    drawer.Opened = !drawer.Opened;
    UpdateForSlideButton(!drawer.Opened);
    if (drawer.Opened)
    {
      SoundManager.SePlay(SoundManager.SE_ID._CANCEL);
      transitionBg.Hide(true);
    }
    else
    {
      SoundManager.SePlay(SoundManager.SE_ID._ACCEPT);
      // Lifts the barrier and menu panels while the background shows. menuBgTransitionHideEnd
      // restores the depths captured in Init.
      panelBarrier.depth = 1000;
      panelMenu.depth = 1001;
      transitionBg.Show(true);

      // Saving the counts as seen means the badge lights again only when a count exceeds them.
      if (badgeSlideNew && badgeSlideNew.booleanValue)
      {
        SaveSlideBadgeNum();
        badgeSlideNew.booleanValue = false;
      }
    }
  }

  private void OnDrag_Drawer()
  {
    if (!drawer)
    {
      return;
    }

    if (!drawer.Opened)
    {
      // Dragging a closed drawer shows the background early.
      transitionBg.Show(true);
    }
  }

  private void OnDragComplete_Drawer()
  {
    isPushSlide = true;

    // Slide buttons follow the Opened value the drag ended with.
    UpdateForSlideButton(this.drawer.Opened);

    if (!drawer)
    {
      return;
    }


    // The drag path saves the badge counts when Opened is true. The click path does so when it is
    // false.
    if (drawer.Opened)
    {
      if (badgeSlideNew != null && badgeSlideNew.booleanValue)
      {
        SaveSlideBadgeNum();
        badgeSlideNew.booleanValue = false;
      }
    }
    else
    {
      transitionBg.Hide(true);
    }
  }

  private void menuBgTransitionShowEndt()
  {
  }
  private void menuBgTransitionHideEnd()
  {
    // Runs when the background hide transition ends and puts the panels back at their Init depths.
    this.panelBarrier.depth = barrierDepth;
    this.panelMenu.depth = menuDepth;
  }


  private void OnClick_NewInfoButton()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // Opens the campaign web view without a callback, then closes the drawer.
        OpenNewInfoWebView(null);
        CloseDrawer();
      });
  }

  private void OnClick_Event()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        RsGUIManager.ReqDialog("UIDialogEventList", true);
      });
  }

  private void OnClick_MessageList()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // The message dialog and the profile work both target the current user.
        masterDataManager.profileWork.TargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        masterDataManager.profileWork.MessageListTargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

        var dialog = RsGUIManager.ReqDialog<UIDialogMessage>("Guild/UIDialogMessage",
          true,
          (x) =>
          {
            // お知らせ.
            var apiList = new List<APIRequestBase>();
            // The page data request is always sent. The marquee and newest message requests are
            // added only after both movie flags are detected.
            apiList.Add(new APIRequestUserMypage());

            if (APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE) &&
                APIDetect.IsDetect(APIDetect.CATEGORY.COLOSSEUM, APIDetectBit.Colosseum.WATCHED_EXCALIBUR_MOVIE_AFTER))
            {
              // 字幕取得.
              var request = new APIRequestUserMarquee();
              request.SetCategory(APIRequestUserMarquee.CATEGORY.HOME);
              apiList.Add(request);

              APIRequestUserMessageList request_2 = new APIRequestUserMessageList();
              request_2.limit = 1;
              request_2.type = 5;
              request_2.newOnly = 1;
              request_2.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
              request_2.noSave = 1;
              apiList.Add(request_2);
            }

            // On success, the marquee list is reapplied and restarted, and then the message badge
            // is refreshed.
            APIAgent.Instance.AccessHidden<uMypage>(apiList,
              (uMypage res) =>
              {
                // 字幕設定.
                this.marquee.SetTextList(masterDataManager.Instance.UserMarquee.MarqueeTextList);
                this.marquee.ReStart();

                // メッセージ一覧メニューの未読バッジ数表示を更新
                ReloadMessageList();
              },
              (e) => { });
          },
          (null));
        // Profile icons in the message dialog open OnClick_ProfileIcon with the clicked user's id.
        dialog.SetIconCallback(OnClick_ProfileIcon);
        dialog.IsFromHome = true;
      });
  }

  private void OnClick_ProfileIcon(int _v)
  {
    // Points the profile dialog at the clicked user rather than the current one.
    masterDataManager.profileWork.TargetUserId = _v;
    RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
  }

  private void OnClick_Social()
  {
    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        // Closes the drawer after requesting the social screen.
        RsGUIManager.ReqScreen("UIScreenSocialTop", true);
        CloseDrawer();
      });
  }

  private void OnClickTest()
  {

    masterDataManager.WaitForLoadMaster(
      masterDataManager.LoadMasterType.ALL,
      () =>
      {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        Application.LoadLevel("hissatuTest");
      });
  }


  private void OnClick_ContactUs()
  {
    APIRequestSystemGetCompassUrl request = new APIRequestSystemGetCompassUrl();

    APIAgent.Instance.Access<uCompassUrl>(
      request,
    (uCompassUrl res) =>
    {
      // The URL opens in an external browser only when the response carries one.
      if (res.compassUrl != null)
      {
        Application.OpenURL(masterDataManager.Instance.CompassUrl.compassUrl);
      }
    },
    (APIError error) =>
    {
      //ここはダイアログ出せないので何もしない
    },
    null,
    true);
  }

  private void OnClick_HomeMission()
  {
    RsGUIManager.ReqDialog("UIDialogHomeMission", true);
  }

  #endregion

  #region チュートリアルハルスワ

  private IEnumerator SubTutorialEvent(int SubTutorialId, float Timer)
  {
    // Holds a barrier for the given number of seconds. The talk starts only for ids 62 and 64.
    RsGUIManager.ShowBarrier(false);
    yield return new WaitForSeconds(Timer);
    RsGUIManager.HideBarrier(false);

    switch (SubTutorialId)
    {
      case 62:
      case 64:
        SubTutorialTalk();
        break;
    }
  }

  private void SubTutorialTalk()
  {
    // Clears any closed-talk state before the event data and window type are set.
    RsSingleton<TalkManager>.Instance.ResetCloseTalk();
    RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
    RsSingleton<TalkManager>.Instance.SetTalkWindowType(TalkCommand.WINDOW_TYPE.SLIM);

    // Only one talk starts. The colosseum talk comes first, then the quest pair, then story
    // release when the Sakura sub tutorial is not booted.
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_COLOSSEUM))
    {
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
      RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_COLOSSEUM_001", (x) => { },
        TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER);
    }
    else if (IsBootSubTutorialGotoQuest)
    {
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
      RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_GOTO_QUEST_001", (x) => { },
        TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER);
    }
    else if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_STORY_RELEASE)
      && !RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
    {
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
      RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_STORY_RELEASE_001", (x) => { },
        TalkCommand.POSITION.DEFAULT, TalkManager.REMAIN_TYPE.NO_COLLIDER);
    }
  }

  /// <summary>
  /// 連鎖UIロック解除アニメーション
  /// </summary>
  /// <returns></returns>
  private IEnumerator AfterModeUnLock()
  {
    // The barrier stays up from here until the talk's begin callback hides it.
    RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

    yield return new WaitForSeconds(1.5f);

    // Toggles the drawer so the locked buttons are visible for the effect.
    OnClick_Drawer();

    //木箱が開くアニメを開く
    yield return new WaitForSeconds(2.0f);

    string file_name = AnimatorTakeBase.FX_UI_CHAIN_BREAK;
    bool is_load = true;
    GameObject eff_base_obj = null;

    // Loads the effect asynchronously and polls each frame until its callback clears is_load.
    RsSingleton<RsAssetManager>.Instance.LoadAsync<GameObject>(file_name, x =>
    {
      eff_base_obj = GameObject.Instantiate(x) as GameObject;
      is_load = false;
    });

    while (is_load) { yield return null; }

    foreach (var obj in objLockArray)
    {
      // 他シナリオ・追加シナリオ同時開放部対策
      foreach (Transform tf in obj.transform)
      {
        // Children are hidden first, so each lock object shows only the effect.
        tf.gameObject.SetActive(false);
      }

      var eff_obj = GameObject.Instantiate(eff_base_obj) as GameObject;

      RsUtil.Attach(eff_obj, obj);

      var ngui_depth = eff_obj.GetComponent<NGUIDepth>();
      // Each clone is drawn at depth 200 inside its lock object.
      ngui_depth.depth = 200;
    }

    // Hides the loaded template. The clones made from it stay active.
    eff_base_obj.SetActive(false);

    SoundManager.SeStagingPlay("aera_gun_crash02", 1.0f);

    yield return new WaitForSeconds(1.0f);

    foreach (var obj in objLockArray)
    {
      obj.SetActive(false);
    }

    RsSingleton<TalkManager>.Instance.ResetCloseTalk();
    RsSingleton<TalkManager>.Instance.SetBeginCallback(delegate ()
    {
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
    });
    RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");
    RsSingleton<TalkManager>.Instance.StartTalk("TALK_AFTER_UNLOCK_MODE",
      (x) =>
      {
        // Toggles the drawer back when the talk ends. The lock icon sub tutorial is then ended
        // before the event movie handler is subscribed.
        OnClick_Drawer();

        const TutorialManager.SUB_TUTORIAL_ID SUB_ID = TutorialManager.SUB_TUTORIAL_ID.AFTER_TOP_LOCK_ICON;
        RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(SUB_ID, delegate ()
        {
          // ボタンは非表示の状態で餌付け演出のフラグが倒れた
          if (masterDataManager.Instance.UserInfoEventMovieList != null)
          {
            RsGUIManager.OnValidRequest += masterDataManager.Instance.UserInfoEventMovieList.OnValidRequestEventMovieReqScreen;
          }
        });
      },
      TalkCommand.POSITION.CENTER_BOTTOM, TalkManager.REMAIN_TYPE.RESET);
  }
  #endregion
  #region ボイスタップ

  /// <summary>
  /// ボイスタップのアニメ
  /// </summary>
  public void OnClick_Character()
  {
    // Does nothing when no top take exists.
    AnimatorTakeTop top = RsSingleton<AnimatorManager>.Instance.GetTake(AnimatorManager.TAKE_NAME.TOP) as AnimatorTakeTop;
    if (null != top)
    {
      top.AnimationAttack();
    }
  }

  #endregion

  #region ホーム告知.

  private IEnumerator ShowNotice()
  {
    // フレンド招待の報酬.
    yield return RsUtil.StartCoroutineSafe(this, ShowFriendInviteReward());

    yield return RsUtil.StartCoroutineSafe(this, ShowNoticeWebView());

    // AutoPlay is on only while the notice banners play.
    RsSingleton<UISupporter>.Instance.StartAutoPlay();
    yield return RsUtil.StartCoroutineSafe(this, ShowNoticeObi());
    RsSingleton<UISupporter>.Instance.FinishAutoPlay();

    yield return RsUtil.StartCoroutineSafe(this, ShowImportantNoticeWebView());

    yield return RsUtil.StartCoroutineSafe(this, ShowNoticeDialog());

    // 超越級レイド討伐演出
    if (this.ShowNoticeGuildBattleSubjugationMovie())
    {
      yield break;
    }
    //ギルドバトル告知
    yield return RsUtil.StartCoroutineSafe(this, ShowNoticeGVG());

    // 他人の初回討伐.
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.RAID_FIRST_SUBJUGATIONED))
    {
      // The subdue notice shows once, since ShowNoticeSubdueOther saves the flag before it opens
      // the dialog.
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.isSubdueOtherNotice == false
        && masterDataManager.Instance.RaidbossSubdueHistoryOther != null
        && masterDataManager.Instance.RaidbossSubdueHistoryOther.historyList != null
        && masterDataManager.Instance.RaidbossSubdueHistoryOther.historyList.Count > 0)
      {
        yield return RsUtil.StartCoroutineSafe(this, ShowNoticeSubdueOther());
      }
    }
  }

  /// <summary>
  /// フレンド招待成功の報酬
  /// </summary>
  /// <returns></returns>
  private IEnumerator ShowFriendInviteReward()
  {
    // Returns early at each missing level or when the reward list is empty.
    if (masterDataManager.Instance.UserMonitor == null)
    {
      yield break;
    }

    if (masterDataManager.Instance.UserMonitor.rewardList == null)
    {
      yield break;
    }

    if (masterDataManager.Instance.UserMonitor.rewardList.rewardList == null)
    {
      yield break;
    }

    if (masterDataManager.Instance.UserMonitor.rewardList.rewardList.Count == 0)
    {
      yield break;
    }

    bool _isWait = true;

    // Only the first reward entry is shown.
    int _assetCategoryId = masterDataManager.Instance.UserMonitor.rewardList.rewardList[0].assetCategoryId;
    int _assetValue = masterDataManager.Instance.UserMonitor.rewardList.rewardList[0].assetValue;
    int _assetNum = masterDataManager.Instance.UserMonitor.rewardList.rewardList[0].assetNum;

    SimpleMessageData _message = masterDataManager.Instance.GetSimpleMessageForKey("FRIEND_INVITED_REWARD_TITLE");

    UIDialogCommonReward _dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (x) =>
    {
      _isWait = false;
    });

    // Fixed titles are used when the message key is missing.
    _dialog.DirectTitle = (_message != null) ? _message.MessageTitle : "友達招待キャンペーン";
    _dialog.DirectSubTitle = (_message != null) ? _message.Message : "招待成功報酬";

    // 友達招待報酬は0表示でも "を発行しました。" とすることになったのでモード変更
    _dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
    _dialog.SetAssetValues((masterDataManager.eAssetCategory)_assetCategoryId, _assetValue, _assetNum);

    // Waits until the reward dialog's close callback clears the flag.
    while (_isWait)
    {
      yield return null;
    }

    yield break;
  }

  private IEnumerator ShowImportantNoticeWebView()
  {
    LogHelper.Log("dev_log >>>>> " + "importantInformationId : " + RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationId);
    LogHelper.Log("dev_log >>>>> " + "importantInformationPriority : " + RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationPriority);

    // インフォ
    if (masterDataManager.Instance.UserInfoList == null) { yield break; }
    if (masterDataManager.Instance.UserInfoList.infoList == null) { yield break; }
    if (masterDataManager.Instance.UserInfoList.infoList.Count == 0) { yield break; }

    // Starts at one popup. A parsed value below 1 is raised to 1, so "3" allows three popups and
    // "0" allows one.
    int _dispMax = 1;
    if (masterDataManager.Instance.DataBaseUnityConst != null
      && masterDataManager.Instance.DataBaseUnityConst.importantInformationPopupMax != null
      && !string.IsNullOrEmpty(masterDataManager.Instance.DataBaseUnityConst.importantInformationPopupMax.unityValue)
      && int.TryParse(masterDataManager.Instance.DataBaseUnityConst.importantInformationPopupMax.unityValue, out _dispMax)
      && _dispMax < 1)
    {
      _dispMax = 1;
    }

    // Sorts by priority, highest first. Skipped entries still use up a popup slot, so with a
    // maximum of 2 and the top entry already seen, only the second can appear.
    var _list = masterDataManager.Instance.UserInfoList.infoList.OrderByDescending(x => x.displayPriority).ToList();

    for (int i = 0; i < _dispMax && i < _list.Count; i++)
    {
      var _data = _list[i];
      // An entry is skipped when it was last shown, when its priority is lower than the last shown
      // priority, or when it is already watched. Example: saved priority 5 skips an entry with
      // priority 3.
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationId == _data.informationId)
      {
        continue;
      }
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationPriority > _data.displayPriority)
      {
        continue;
      }
      if (_data.watchedFlg == 1)
      {
        continue;
      }

      // The id and priority are stored before the web view opens. The file is saved once after the
      // loop.
      RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationId = _data.informationId;
      RsSingleton<SaveDataManager>.Instance.localSaveData.importantInformationPriority = _data.displayPriority;

      bool _isFinish = false;
      OpenImportantInfoWebView(_data.informationId, () =>
      {
        _isFinish = true;
      });

      while (!_isFinish)
      {
        yield return null;
      }
    }
    yield return null;

    RsSingleton<SaveDataManager>.Instance.Save();
  }

  private IEnumerator ShowNoticeWebView()
  {
    //1回起動だけ行うようにする
    if (RsSingleton<SaveDataManager>.Instance.localSaveData.IsTodayCampiagnWeb)
    {
      // The campaign web view opens once, as long as the saved flag stays set.
      yield break;
    }

    // The flag is saved before the web view opens, so closing the app mid-view does not show it
    // again.
    RsSingleton<SaveDataManager>.Instance.localSaveData.IsTodayCampiagnWeb = true;

    RsSingleton<SaveDataManager>.Instance.Save();


    bool isFinish = false;
    OpenNewInfoWebView(() =>
    {
      isFinish = true;
    });

    while (!isFinish)
    {
      yield return null;
    }
  }

  private void StartShowNoticeGVG()
  {
    // Prevents overlapping runs started by the guild battle callback. The field is cleared at the
    // end of ShowNoticeGVG.
    if (noticeGVGCoroutine != null)
    {
      return;
    }
    noticeGVGCoroutine = RsUtil.StartCoroutineSafe(this, ShowNoticeGVG(true));
  }

  Coroutine noticeGVGCoroutine;

  /// <summary>
  /// ギルド戦の告知
  /// 第一段階：マッチング　終了～戦闘開始
  /// 第二段階：戦闘開始～終了
  /// </summary>
  /// <returns></returns>
  private IEnumerator ShowNoticeGVG(bool _calledByTimer = false)
  {
    // Waits each frame while nodeChild is non-null.
    while (nodeChild != null)
    {
      yield return null;
    }

    if (masterDataManager.Instance.UserGrandPrixInfo.DisplayOpening)
    {
      // The opening animation is skipped while the Sakura sub tutorial is booted. Otherwise it
      // plays once per event id, tracked through a prefs key saved on the server.
      if (!RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
      {
        var eventId = masterDataManager.Instance.UserGrandPrixInfo.eventId;
        if (APIPrefs.GetIntValue("GVG_GPX_OPENING") != eventId)
        {
          var _gpx = RsGUIManager.CreateUI<UIPartsGVGStart_GPX>("UIPartsGVGStart_GPX", this.gameObject, true);
          yield return _gpx.Anim(masterDataManager.Instance.UserGrandPrixInfo);
          // Destroys the animation object once its coroutine finishes.
          Destroy(_gpx.gameObject);

          var request = new APIRequestPrefsSave();
          request.key = "GVG_GPX_OPENING";
          request.value = eventId.ToString();

          yield return APIAgent.Instance.AccessHidden<APIResponsePrefsSave>(
            request, (res) => { }, (e) => { });
        }
      }
    }

    int entryId = RsSingleton<SaveDataManager>.Instance.localSaveData.GvgMatchingEffectEntryId;
    // The matching notice runs when the saved id differs from the current guild battle id. When
    // the run comes from the callback, a one second AutoPlay pause comes first.
    if (entryId != masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleId)
    {
      if (_calledByTimer)
      {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        yield return new WaitForSeconds(1.0f);
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      }
      yield return RsUtil.StartCoroutineSafe(this, ShowGuildMatching());
    }

    int savedEntryId = RsSingleton<SaveDataManager>.Instance.localSaveData.GvgInProcessEffectEntryId;
    // The battle start effect runs when the guild battle is open and this battle id has not been
    // saved yet.
    if (masterDataManager.Instance.OpenGvG && savedEntryId != masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleId)
    {
      if (_calledByTimer)
      {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();
        yield return new WaitForSeconds(1.0f);
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
      }
      yield return RsUtil.StartCoroutineSafe(this, ShowGuildOpen());
    }

    noticeGVGCoroutine = null;
  }

  /// <summary>
  /// Only the GRANDPRIX status is handled. The movie plays when the selection start time differs
  /// from the saved one, and the new time is saved before playing.
  /// </summary>
  private bool ShowNoticeGuildBattleSubjugationMovie()
  {
    List<int> addOpId = new List<int>();
    uGuildbattleEntryInfo gbEntryInfo = masterDataManager.Instance.UserGuildbattleEntryInfo;
    uGuildbattleEntryInfo.GB_STATUS gbStatus = gbEntryInfo.GuildbattleStatus;
    switch (gbStatus)
    {
      case uGuildbattleEntryInfo.GB_STATUS.GRANDPRIX:
        uGuildSelectionData selection_data = gbEntryInfo.selectionEventData;
        string selection_start = selection_data.selectionStart;
        string save_start = RsSingleton<SaveDataManager>.Instance.localSaveData.selectionOpStartTime;
        if (selection_start != save_start)
        {
          addOpId.Add(NowMovie().SelectionOpId);
          RsSingleton<SaveDataManager>.Instance.localSaveData.selectionOpStartTime = selection_start;
        }
        break;
    }
    if (addOpId.Count <= 0)
    {
      return false;
    }

    //スキップする場合も保護対象にしているのでここに追加
    APIRequestUserMypage request = new APIRequestUserMypage();
    APIAgent.Instance.AccessHidden<uMypage>(request, (res) => { }, (e) => { });
    // Returns true so ShowNotice stops after starting the movie.
    RsSingleton<UISupporter>.Instance.PlayOp(addOpId, "UIScreenLoginBonus");

    return true;
  }
  private GuildBattleLocalSubjugationEventMovieData NowMovie()
  {
    // Returns the last movie entry, so the list must not be empty.
    int count = masterDataManager.Instance.MasterGuildBattleLocalSubjugationEventMovieList.Count;
    return masterDataManager.Instance.MasterGuildBattleLocalSubjugationEventMovieList[count - 1];
  }
  private IEnumerator ShowGuildMatching()
  {
    //第一段階「マッチング終了報酬」
    if (masterDataManager.Instance.UserGuildbattleEntryInfo.GbSequence == uGuildbattleEntryInfo.GB_SEQUENCE.AFTER_MATHING)//マッチング後ならば
    {
      bool isFinish = false;
      Action<int> act = new Action<int>((int x) => { isFinish = true; });
      var dialog = RsGUIManager.ReqDialog<UIDialogGuildBattleNextEnemy>(
                    "UIDialogGuildBattleNextEnemy", true, act, null);
      dialog.Boot(masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData);
      while (!isFinish)
      {
        yield return null;
      }
    }
    //エフェクトを表示したかどうか保存
    RsSingleton<SaveDataManager>.Instance.localSaveData.GvgMatchingEffectEntryId = masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleId;
    RsSingleton<SaveDataManager>.Instance.Save();
  }
  private IEnumerator ShowGuildOpen()
  {
    //第二段階「戦闘開始演出」
    bool isFinish = false;
    Action<int> act = new Action<int>((int x) => { isFinish = true; });
    var dialog = RsGUIManager.ReqDialog<UIDialogAnimationGuildBattleOpenEffect>(
                  "UIDialogAnimationGuildBattleOpenEffect", false, act, null);
    while (!isFinish)
    {
      yield return null;
    }
    //過去に予選開始したかどうかをを保存
    RsSingleton<SaveDataManager>.Instance.localSaveData.GvgInProcessEffectEntryId = masterDataManager.Instance.UserGuildbattleEntryInfo.guildbattleData.guildbattleId;
    RsSingleton<SaveDataManager>.Instance.Save();
  }

  /// <summary>
  /// 特に重要ではない告知の表示
  /// </summary>
  /// <returns></returns>
  private IEnumerator ShowNoticeObi()
  {
    // The array is modified in place and saved back at the end.
    int[] idArray = RsSingleton<SaveDataManager>.Instance.localSaveData.homeNoticeIdArray;

    List<HomeLocalNoticeData> list = masterDataManager.Instance.MasterHomeLocalNoticeList;
    // List.Sort reorders the shared master list in place, by ascending priority.
    list.Sort((HomeLocalNoticeData x, HomeLocalNoticeData y) =>
    {
      return x.NoticePriority - y.NoticePriority;
    });

    DateTime dateTime = DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);

    string obiText = null;
    bool _isShow = false;//1回クエストコインパーク系の特殊な遊び場は表示させる

    for (int i = 0; i < list.Count; i++)
    {
      HomeLocalNoticeData elm = list[i];

      if (elm.HomeLocalNoticeId == HomeLocalNoticeData.NOTICE_ID.NONE)
      {
        continue;
      }

      // Ids start at 1 and NONE is skipped. idArray must hold at least as many entries as the
      // highest id.
      int index = (int)elm.HomeLocalNoticeId - 1;

      // A notice is a candidate when its version is newer than the stored one. Example: stored 2
      // against notice version 3.
      if (elm.NoticeVersion > idArray[index])
      {
        //公開時間内なら
        if (!UISupporter.IsIncludeBetweenStartEndTime(dateTime, elm.OpenTime, elm.CloseTime, 0))
        {
          continue;
        }
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT))
        {
          continue;
        }

        //新たな世界戦国シナリオ追加告知以外は、まだ入手してないのに表示される、のでNew!がある時のみ表示に変更
        switch (elm.HomeLocalNoticeId)
        {
          // World, area and story notices show only while new content of that kind exists.
          case HomeLocalNoticeData.NOTICE_ID.WORLD:
            if ( false==UISupporter.IsNewAddWorld() ){ continue;}
            break;

          case HomeLocalNoticeData.NOTICE_ID.MATERIAL:
          case HomeLocalNoticeData.NOTICE_ID.JOB:
            if ( false==UISupporter.IsNewAddArea() ){ continue;}
            break;

          case HomeLocalNoticeData.NOTICE_ID.STORY:
            if ( false==UISupporter.IsNewAddStory() ){ continue;}
            break;
        }

        if (obiText == null)
        {
          obiText = masterDataManager.Instance.MessageForKey(elm.SimpleMessageKey);
        }
        // The version is stored even when the message text is null, so such notices are marked
        // seen without showing.
        idArray[index] = elm.NoticeVersion;
        if (obiText != null)
        {
          bool isFinish = false;
          UIDialogNotice dialog = RsGUIManager.ReqDialogWithTag<UIDialogNotice>("UIDialogNotice",
            false, null, UIScreen.Tag.Barrier);
          // Waits for the auto message dialog to finish before moving to the next notice.
          dialog.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, obiText, () => { isFinish = true; });

          while (!isFinish)
          {
            yield return null;
          }

          //将来的に時刻が条件
          if (elm.HomeLocalNoticeId == HomeLocalNoticeData.NOTICE_ID.COIN_PARK || elm.HomeLocalNoticeId == HomeLocalNoticeData.NOTICE_ID.BLACK_MARKET)
          {
            _isShow = true;
          }

          obiText = null;
        }
      }
    }
    yield return null;

    RsSingleton<SaveDataManager>.Instance.localSaveData.homeNoticeIdArray = idArray;
    RsSingleton<SaveDataManager>.Instance.Save();
  }

  /// <summary>
  /// 他人の初回討伐
  /// </summary>
  private IEnumerator ShowNoticeSubdueOther()
  {
    // Saves the flag first so the notice is not repeated.
    RsSingleton<SaveDataManager>.Instance.localSaveData.isSubdueOtherNotice = true;
    RsSingleton<SaveDataManager>.Instance.Save();

    List<APIResponseRaidbossSubdueHistoryOtherDetail> list = masterDataManager.Instance.RaidbossSubdueHistoryOther.historyList;

    // Only the first history entry is shown.
    int raidbossId = list[0].raidbossId;
    int userId = list[0].userId;

    bool isFinish = false;
    UIDialogFirstSubjugationed dialog = RsGUIManager.ReqDialogWithTag<UIDialogFirstSubjugationed>(
      "UIDialogFirstSubjugationed", false, x => { isFinish = true; }, UIScreen.Tag.Barrier);
    dialog.Boot(userId, raidbossId);

    while (!isFinish)
    {
      yield return null;
    }

    yield break;
  }

  private bool IsExistRareRaidbossEnding(List<int> list)
  {
    // Finds the first movie with ExtendStartEndTimeId 201. Returns false when there is none,
    // otherwise whether the list holds its EdId.
    var event_movie = masterDataManager.Instance.MasterEventLocalMovieList.Find(x => (x.ExtendStartEndTimeId == 201));
    if (event_movie == null)
    {
      return false;
    }

    int movieId = event_movie.EdId;
    return list.Contains(event_movie.EdId);
  }

  #endregion
}
