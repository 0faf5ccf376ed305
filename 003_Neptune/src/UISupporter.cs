/*
 * Gathers shared UI helpers on one MonoBehaviour singleton: screen and dialog transitions,
 * master-data lookups for worlds, quests, rewards and events, number and date formatting, and
 * movie and gacha playback. Most members are static and read state through
 * masterDataManager.Instance. Instance members keep coroutine bookkeeping, the banner-tap flow and
 * the nested EzTimeline player, which Awake creates. A tapped banner goes from
 * OnClick_BannerButton to co_WaitBeforeTransition, which fetches gacha, time and banner lists, and
 * then to co_BannerOpen and co_CheckMonitor, which open a URL, web view, screen or dialog and save
 * banner flags. Event movies are chosen by GetEventMovieIdDic or GetEventMovieIdList, which mark
 * each chosen slot as played before EzTimeline plays them. Static slots such as cb_OkAct and the
 * Error*Name strings are set by callers and consumed and cleared by the error dialog.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class UISupporter : RsSingleton<UISupporter> {
  public static bool IsDebugListForPresentBox;
  public static bool IsLoginBonusCancel;
  public static bool IsDebugTableView;
  public static bool IsMypageLoad;
  public static bool IsMypageFlavorLoad;
  public static bool IsTutorialEntry;
  /// <summary>
  /// Player level at or above which IsRankMax reports true; the static constructor sets it to 200.
  /// </summary>
  public static int RANK_MAX;
  /// <summary>
  /// Fade durations in seconds for screen transitions, each set to 0.5 by the static constructor.
  /// The EzTimeline gacha players use the fade-in value for their black-out before they remove
  /// dialogs.
  /// </summary>
  public static float TRANSISION_FADE_IN_NEED_TIME;
  public static float TRANSISION_FADE_OUT_NEED_TIME;
  public static float SCREEN_UNLOAD_AFTER_WAIT_TIME;
  /// <summary>
  /// Holds a one-shot handler that ForceEventEndCallbackOrMoveTop invokes with 0 and then clears.
  /// When it is null, that method requests the login-bonus screen through ReqScreenMyPage instead.
  /// </summary>
  private static System.Action<int> eventEndTimeOutCallback;
  public static int QuestJobVersion;
  public static int QuestMaterialVersion;
  public static int QuestWorldVersion;
  public static int StoryVersion;
  /// <summary>
  /// Running coroutines keyed by a caller-chosen int. ControlCoroutine adds an entry when it starts
  /// a routine and removes it when that routine completes. ForceMoveTop stops every registered
  /// coroutine and swaps in a fresh dictionary.
  /// </summary>
  private System.Collections.Generic.Dictionary<int, UnityEngine.Coroutine> dicKeyCoroutine;
  public static float CLICK_WAIT_TIME;
  /// <summary>
  /// Set by FinishAnimatorCallback when the animation loaded in _PlayAnimator reports its end.
  /// _PlayAnimator clears it before loading and polls it once per frame.
  /// </summary>
  private bool isFinishAnimatorCallback;
  /// <summary>
  /// IsLoad marks a CoUpdateAssetBundle check in progress, so a second call does nothing while it
  /// runs. IsAssetBundleInfoRefresh is set once a new manifest has been applied, and it also makes
  /// every later check a no-op.
  /// </summary>
  public static bool IsLoad;
  public static bool IsAssetBundleInfoRefresh;
  /// <summary>
  /// Auto-play flag. StartAutoPlay and FinishAutoPlay toggle it together with the foremost input
  /// barrier.
  /// </summary>
  private bool isAutoPlay;
  /// <summary>
  /// Gacha themes from the last banner-tap API response. co_WaitBeforeTransition searches this list
  /// for the theme that a banner points to.
  /// </summary>
  private System.Collections.Generic.List<APIResponseGachaTheme> m_themeList;
  /// <summary>
  /// Theme chosen for the tapped banner, together with its master row. Both are reset before each
  /// search, and both must be non-null for the banner to take the gacha-screen path.
  /// </summary>
  private APIResponseGachaTheme m_gachaTheme;
  private GachaThemeData m_gachaThemeData;
  private System.Collections.Generic.List<int> m_gachaThemeIds;
  /// <summary>
  /// Display-place bit sent as displayPlaceBit in the banner list request of the current banner
  /// tap.
  /// </summary>
  private int m_TapBannerType;
  public static bool IsForceKira;
  public static bool IsAlwaysEnemy12;
  public bool IsDebugForceWar;
  public bool IsDebugForceAvalonWarExtra;
  public bool IsDebugForceAvalonWarIdo;
  /// <summary>
  /// One-shot handlers that ReqErrorDialogMsg picks by an error message's ActionType, 1 to 5. Each
  /// handler runs on OK and is then cleared, so a caller must set the slot before requesting the
  /// error dialog.
  /// </summary>
  public static System.Action cb_OkAct;
  public static System.Action cb_OkAct2;
  public static System.Action cb_OkAct3;
  public static System.Action cb_OkAct4;
  public static System.Action cb_OkAct5;
  public static System.Action cb_CancelAct;
  /// <summary>
  /// Names that ReqErrorDialogMsg puts into error-message placeholders. Each is cleared right after
  /// one dialog uses it. An empty value makes its placeholder fall back to a fixed default text.
  /// </summary>
  public static string ErrorUserName;
  public static string ErrorGuildName;
  public static string ErrorGuildName1;
  public static string ErrorGuildName2;
  /// <summary>
  /// Maps an event type to the worldCategory string of its world rows. GetWorldIdForEvent and
  /// GetWorldIdListForEvent treat any type missing from this map as the normal category.
  /// </summary>
  private static readonly System.Collections.Generic.Dictionary<EVENT_TYPE, string> dicCategoryName;
  /// <summary>
  /// Time window strings filled by CheckOpenEvent for the row being checked in GetEventMovieIdDic.
  /// They are reset to empty before each check, so they only hold the last row looked up.
  /// </summary>
  private string m_displayStartTime;
  private string m_execStartTime;
  private string m_execEndTime;
  private string m_displayEndTime;
  public static float UI_FADE_NEED_TIME;
  /// <summary>
  /// Auto card-select switches for auto-attack play and manual play. IsAutoCardSelect returns the
  /// one that matches BattleManager's current mode.
  /// </summary>
  public static bool isAutoCardSelectAuto;
  public static bool isAutoCardSelectManual;
  /// <summary>
  /// IsLimitMana treats any mana value above this as over the limit.
  /// </summary>
  public static int MANA_MAX;
  /// <summary>
  /// Scroll momentum values. SetScrollSpeed applies them, and AdjustScrollSpeedNormal uses the
  /// normal value as a lower bound.
  /// </summary>
  private static float SCROLL_SPEED_SLOW;
  private static float SCROLL_SPEED_NORMAL;
  private static float SCROLL_SPEED_FAST;
  /// <summary>
  /// Seconds that MonitoringConnect waits before it shows the loading dialog.
  /// </summary>
  public static float MONITORING_CONNECT_TIME;
  /// <summary>
  /// The pending MonitoringConnect coroutine, and whether it has already shown the loading dialog.
  /// FinishMonitoringConnect uses both to stop the timer and to hide the dialog only if it
  /// appeared.
  /// </summary>
  private UnityEngine.Coroutine connectCoroutine;
  private bool isShowDialog;
  /// <summary>
  /// Creates the collections up front so the banner flow, the exchange-ticket list and the
  /// coroutine registry start empty rather than null. The black-market and orb shop fields stay
  /// null until they are assigned, so each ProductList getter needs its shop data set first.
  /// </summary>
  public UISupporter() {
    m_themeList = new System.Collections.Generic.List<APIResponseGachaTheme>();
    m_gachaThemeIds = new System.Collections.Generic.List<int>();
    m_displayStartTime = string.Empty;
    m_execStartTime = string.Empty;
    m_execEndTime = string.Empty;
    m_displayEndTime = string.Empty;
    _ExchangeTicketShopList = new System.Collections.Generic.List<uShopListData>();
    dicKeyCoroutine = new System.Collections.Generic.Dictionary<int, UnityEngine.Coroutine>();
  }
  /// <summary>
  /// Gives every tunable static its starting value and builds the event-category table. Readonly
  /// fields such as dicCategoryName, BLUE_CRYSTAL_ONE_INVITE and UNIX_EPOCH can only be assigned
  /// here.
  /// </summary>
  static UISupporter() {
    CLICK_WAIT_TIME = 0.1f;
    ErrorUserName = string.Empty;
    ErrorGuildName = string.Empty;
    ErrorGuildName1 = string.Empty;
    ErrorGuildName2 = string.Empty;
    System.Collections.Generic.Dictionary<EVENT_TYPE, string> categoryNames = new System.Collections.Generic.Dictionary<EVENT_TYPE, string>();
    categoryNames.Add(EVENT_TYPE.FULLMOON, "fmoon");
    categoryNames.Add(EVENT_TYPE.METAL_RUSH, "metal");
    categoryNames.Add(EVENT_TYPE.RUINS_MISSION, "rodori");
    categoryNames.Add(EVENT_TYPE.JOKER_HOUSE, "joker");
    categoryNames.Add(EVENT_TYPE.MINE, "mine");
    categoryNames.Add(EVENT_TYPE.MINE_BEFORE, "minebefore");
    dicCategoryName = categoryNames;
    UI_FADE_NEED_TIME = 0.3f;
    isAutoCardSelectAuto = true;
    isAutoCardSelectManual = true;
    MANA_MAX = 9999999;
    SCROLL_SPEED_SLOW = 35.0f;
    SCROLL_SPEED_NORMAL = 200.0f;
    SCROLL_SPEED_FAST = 300.0f;
    MONITORING_CONNECT_TIME = 1.0f;
    BLUE_CRYSTAL_ONE_INVITE = 5;
    // UTC start of Unix time; GetDateTime adds seconds to this base.
    UNIX_EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);
    RANK_MAX = 200;
    TRANSISION_FADE_IN_NEED_TIME = 0.5f;
    TRANSISION_FADE_OUT_NEED_TIME = 0.5f;
    SCREEN_UNLOAD_AFTER_WAIT_TIME = 0.3f;
  }
  /// <summary>
  /// With RANK_MAX at 200, a level of 200 or more returns true. It reads UserStatus.playerInfo
  /// directly, so user status must already be loaded.
  /// </summary>
  public bool IsRankMax() {
    return masterDataManager.Instance.UserStatus.playerInfo.level >= RANK_MAX;
  }
  public static System.Action<int> EventEndTimeOutCallback {
    get {
      return eventEndTimeOutCallback;
    }
    set {
      eventEndTimeOutCallback = value;
    }
  }
  /// <summary>
  /// Creates the EzTimeline before any PlayOp or PlayGacha call can use it.
  /// </summary>
  private void Awake() {
    AwakeForTimeline();
  }
  /// <summary>
  /// Aborts whatever is running and returns to a top screen. It hides the loading overlay, resets
  /// error and API state, finalizes any quest, removes dialogs and animator stages, destroys the
  /// latest screen, and then picks the destination from the bottom screen of the stack.
  /// </summary>
  public static void ForceMoveTop() {
    UIDialogLoadingConnect.SetForceHide();
    RsSingleton<CommunicationErrorManager>.Instance.ResetErrorCount();
    // CoroutineList builds a new list, so stopping entries inside this loop does not enumerate the
    // dictionary that RemoveAllCoroutine replaces afterwards.
    if (RsSingleton<UISupporter>.Instance.CoroutineList.Count > 0) {
      foreach (UnityEngine.Coroutine coroutine in RsSingleton<UISupporter>.Instance.CoroutineList) {
        if (coroutine != null) {
          RsSingleton<UISupporter>.Instance.StopCoroutine(coroutine);
        }
      }
      RsSingleton<UISupporter>.Instance.RemoveAllCoroutine();
    }
    APIAgent.Instance.ResetAllAccess();
    RsSingleton<BattleManager>.Instance.FinalizeQuest(true);
    UIScreen latestScreen = RsGUIManager.LatestScreen;
    RsGUIManager.RemoveDialogAll(true, latestScreen, true);
    AnimatorManager.ExitAllStage();
    System.Collections.Generic.List<UIScreen> screenList = RsGUIManager.ScreenList;
    // The bottom screen of the stack decides the route below, so the screen list must hold at
    // least one screen at this point.
    UIScreen firstScreen = screenList[0];
    UIScreen reqScreen = null;
    UIScreen latestScreen2 = RsGUIManager.LatestScreen;
    if (latestScreen2 != null) {
      UnityEngine.Object.Destroy(latestScreen2.gameObject);
    }
    // Outside a title boot, or when the stack starts at the top screen or the opening-tutorial
    // screen, every screen is removed and the reset screen is requested. Otherwise the selection
    // top screen is requested, and the other screens are removed once it exists, keeping the new
    // screen.
    if (!masterDataManager.Instance.IsBootTitle || firstScreen is UIScreenTop || firstScreen is UIScreenTutorialOp) {
      RsGUIManager.RemoveOtherScreen(false, null, true);
      RsGUIManager.ReqScreen<UIScreenReset>("UIScreenReset", true, false, false, null);
    } else {
      UIScreen.ReqScreenSelectionTop(new System.Action<UIScreen>(screen => {
        reqScreen = screen;
        RsGUIManager.RemoveOtherScreen(false, reqScreen, false);
      }));
    }
  }
  /// <summary>
  /// Does the same cleanup as ForceMoveTop, but it neither stops registered coroutines nor destroys
  /// screens. A registered EventEndTimeOutCallback gets the first chance to handle the exit and is
  /// cleared so it fires once; without one, ReqScreenMyPage is used.
  /// </summary>
  public static void ForceEventEndCallbackOrMoveTop() {
    UIDialogLoadingConnect.SetForceHide();
    RsSingleton<CommunicationErrorManager>.Instance.ResetErrorCount();
    APIAgent.Instance.ResetAllAccess();
    RsSingleton<BattleManager>.Instance.FinalizeQuest(true);
    RsGUIManager.RemoveDialogAll(true, null, false);
    AnimatorManager.ExitAllStage();
    if (eventEndTimeOutCallback != null) {
      eventEndTimeOutCallback.Invoke(0);
      eventEndTimeOutCallback = null;
    } else {
      ReqScreenMyPage(null);
    }
  }
  /// <summary>
  /// ハイライト演出: plays the index-th AnimationTransformController under target from its start;
  /// a target without one gets a short scale punch instead.
  /// </summary>
  public void PlayCtrsHighlight(UnityEngine.Transform target, int index) {
    if (target == null) {
      return;
    }
    AnimationTransformController[] ctrs = target.GetComponentsInChildren<AnimationTransformController>(true);
    if (index >= 0 && index < ctrs.Length) {
      ctrs[index].AnimationSequence();
      return;
    }
    iTween.PunchScale(target.gameObject, iTween.Hash("amount", UnityEngine.Vector3.one * 0.2f, "time", 1f));
  }
  /// <summary>
  /// Turns the tween, its BoxCollider and the whole object on or off together.
  /// </summary>
  public static void SetEnableButtonTweenShowHide(UIButtonTween buttonTween, bool isEnable) {
    SetEnableButtonTween(buttonTween, isEnable);
    buttonTween.gameObject.SetActive(isEnable);
  }
  /// <summary>
  /// Disabling the collider as well as the tween stops the button receiving clicks while it stays
  /// visible. An object without a BoxCollider only loses its tween.
  /// </summary>
  public static void SetEnableButtonTween(UIButtonTween buttonTween, bool isEnable) {
    buttonTween.enabled = isEnable;
    UnityEngine.BoxCollider boxCollider = buttonTween.gameObject.GetComponent<UnityEngine.BoxCollider>();
    if (boxCollider != null) {
      boxCollider.enabled = isEnable;
    }
  }
  /// <summary>
  /// Builds the job-get animation UI with its effects, title, job animation and close button
  /// hidden. Slot 0 of JobAvatarIdArray gets a male initial avatar and slot 1 a female one. A
  /// non-zero jobId takes precedence over jobAvatarId; with both at zero, no name or avatar is set.
  /// </summary>
  public static UIAnimationCommonJobGet CreateUIJobGet(UnityEngine.GameObject parent, int jobId, int jobAvatarId, System.Action callback) {
    UIAnimationCommonJobGet.PiecesType pieces_Type = UIAnimationCommonJobGet.PiecesType.One;
    // More than one initial avatar for the job asks for the two-avatar layout. That layout is
    // dropped back to one further down if no female avatar was found.
    System.Collections.Generic.List<JobAvatarData> initialAvatars = masterDataManager.Instance.MasterJobAvatarList.FindAll(    (JobAvatarData x) => x.JobId == jobId && x.InitialFlg);
    if (initialAvatars != null && initialAvatars.Count > 1) {
      pieces_Type = UIAnimationCommonJobGet.PiecesType.Two;
    }
    UIAnimationCommonJobGet uianimationCommonJobGet = RsGUIManager.CreateUI("Animation/UIAnimationCommonJobGet_02", parent).GetComponent<UIAnimationCommonJobGet>();
    uianimationCommonJobGet._FX_particle.SetActive(false);
    uianimationCommonJobGet._Title.SetActive(false);
    uianimationCommonJobGet._Anim_Job.SetActive(false);
    uianimationCommonJobGet._Button_Close.SetActive(false);
    string jobName = string.Empty;
    JobData jobData = null;
    uianimationCommonJobGet.JobAvatarIdArray = new int[2];
    // The array is zeroed explicitly because 0 marks an empty slot in the checks below.
    for (int i = 0; i < uianimationCommonJobGet.JobAvatarIdArray.Length; i++) {
      uianimationCommonJobGet.JobAvatarIdArray[i] = 0;
    }
    if (jobId != 0) {
      jobData = masterDataManager.Instance.GetJobData(jobId);
      List<JobAvatarData> jobAvatarListData = masterDataManager.Instance.GetJobAvatarListData(jobId);
      using (List<JobAvatarData>.Enumerator enumerator = jobAvatarListData.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          JobAvatarData jobAvatarData = enumerator.Current;
          LogHelper.Log(jobAvatarData.name + " - InitialFlg : " + jobAvatarData.InitialFlg);
          if (jobAvatarData.InitialFlg) {
            if (jobAvatarData.Sex == JobAvatarData.eSex.MAN) {
              // Only the first initial avatar of each sex is kept; any later ones are ignored.
              if (uianimationCommonJobGet.JobAvatarIdArray[0] == 0) {
                uianimationCommonJobGet.JobAvatarIdArray[0] = jobAvatarData.JobAvatarId;
              }
            } else if (jobAvatarData.Sex == JobAvatarData.eSex.WOMAN && uianimationCommonJobGet.JobAvatarIdArray[1] == 0) {
              uianimationCommonJobGet.JobAvatarIdArray[1] = jobAvatarData.JobAvatarId;
            }
          }
        }
      }
      jobName = jobData.JobName;
    } else if (jobAvatarId != 0) {
      JobAvatarData jobAvatarData2 = masterDataManager.Instance.GetJobAvatarData(jobAvatarId);
      jobData = masterDataManager.Instance.GetJobData(jobAvatarData2.JobId);
      uianimationCommonJobGet.JobAvatarIdArray[0] = jobAvatarData2.JobAvatarId;
      jobName = jobAvatarData2.JobAvatarTitle;
    }
    if (pieces_Type == UIAnimationCommonJobGet.PiecesType.Two && uianimationCommonJobGet.JobAvatarIdArray[1] == 0) {
      pieces_Type = UIAnimationCommonJobGet.PiecesType.One;
    }
    if (jobData != null) {
      // A '|' in the name splits it over two lines; for example, a name with one bar gives two
      // lines. A name with two or more bars matches neither branch, which leaves the text fields
      // as they were.
      string[] nameLines = jobName.Split(new char[]
      {
        '|'
      });
      if (nameLines.Length == 1) {
        uianimationCommonJobGet._TextLinePiecesType = UIAnimationCommonJobGet.PiecesType.One;
        uianimationCommonJobGet.TMPro_JobNameString = new string[]
        {
          nameLines[0]
        };
      } else if (nameLines.Length == 2) {
        uianimationCommonJobGet._TextLinePiecesType = UIAnimationCommonJobGet.PiecesType.Two;
        uianimationCommonJobGet.TMPro_JobNameString = new string[]
        {
          nameLines[0],
          nameLines[1]
        };
      }
    }
    uianimationCommonJobGet._AvatarPiecesType = pieces_Type;
    uianimationCommonJobGet._callback = callback;
    return uianimationCommonJobGet;
  }
  /// <summary>
  /// Returns true when start &lt;= now &lt; end, where end is first shifted by offsetEndTimeHour
  /// hours; isNoCheckEnd drops the end test. A string that fails to parse is logged and leaves
  /// DateTime.MinValue, so an unparsed start counts as already begun and an unparsed end as already
  /// passed. Example: start 10:00, end 12:00 and offset 1 give true at 12:30.
  /// </summary>
  public static bool IsIncludeBetweenStartEndTime(System.DateTime nowTime, string startTimeStr, string endTimeStr, int offsetEndTimeHour = 0, bool isNoCheckEnd = false) {
    System.DateTime startTime;
    if (!System.DateTime.TryParse(startTimeStr, out startTime)) {
      LogHelper.LogWarning("illigal tryParse : " + startTimeStr);
    }
    System.DateTime endTime;
    if (!System.DateTime.TryParse(endTimeStr, out endTime)) {
      LogHelper.LogWarning("illigal tryParse : " + endTimeStr);
    }
    endTime = endTime.AddHours(offsetEndTimeHour);
    return startTime.CompareTo(nowTime) <= 0 && (isNoCheckEnd || endTime.CompareTo(nowTime) > 0);
  }
  /// <summary>
  /// Uses the server time from UserTime. The second call only tests end &lt;= now, with no upper
  /// bound. So the result is true while the window is open and stays true once the end has passed.
  /// It is false when UserTime is missing or its time string fails to parse.
  /// </summary>
  public static bool IsOpenedStartEndTime(string startTimeStr, string endTimeStr) {
    uTime userTime = masterDataManager.Instance.UserTime;
    if (userTime == null) {
      return false;
    }
    System.DateTime nowTime;
    return System.DateTime.TryParse(userTime.dateTime, out nowTime) && (IsIncludeBetweenStartEndTime(nowTime, startTimeStr, endTimeStr, 0, false) || IsIncludeBetweenStartEndTime(nowTime, endTimeStr, userTime.dateTime, 0, true));
  }
  /// <summary>
  /// Searches each world's areas for the first area whose displayData2 equals the raid boss id.
  /// Returns null when the world quest list is not loaded or nothing matches.
  /// </summary>
  public static uAreaListData GetAreaListDataForRaidbossId(int raidbossId) {
    uWorldQuestList userWorldQuestList = masterDataManager.Instance.UserWorldQuestList;
    if (userWorldQuestList == null) {
      return null;
    }
    using (List<uWorldListData>.Enumerator enumerator = userWorldQuestList.worldList.GetEnumerator()) {
      while (enumerator.MoveNext()) {
        uWorldListData uworldListData = enumerator.Current;
        uAreaListData uareaListData = uworldListData.areaList.Find((uAreaListData x) => x.displayData2 == raidbossId);
        if (uareaListData != null) {
          return uareaListData;
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Starts a talk and yields each frame until the talk's end callback fires, so callers can yield
  /// return this routine to wait for the talk.
  /// </summary>
  public IEnumerator WaitTalk(string talkName, TalkCommand.POSITION position = TalkCommand.POSITION.CENTER_BOTTOM) {
    bool finishTalk = false;
    RsSingleton<TalkManager>.Instance.StartTalk(talkName, 
      (int x) => finishTalk = true, position, TalkManager.REMAIN_TYPE.RESET, true);
    while (!finishTalk) {
      yield return null;
    }
    yield break;
  }
  /// <summary>
  /// Returns the type of the first campaign, in list order, that is in its holding period. Returns
  /// None when there is no such campaign or the list is missing.
  /// </summary>
  public static uCampaignData.eType GetCampaignType() {
    if (masterDataManager.Instance.CampaignList != null) {
      foreach (uCampaignData ucampaignData in masterDataManager.Instance.CampaignList.campaignList) {
        if (ucampaignData.status == uCampaignData.eStatus.HoldingPeriod) {
          return ucampaignData.type;
        }
      }
    }
    return uCampaignData.eType.None;
  }
  /// <summary>
  /// Returns a fresh copy of the registered coroutines, so callers can stop them while iterating.
  /// </summary>
  public System.Collections.Generic.List<UnityEngine.Coroutine> CoroutineList {
    get {
      System.Collections.Generic.List<UnityEngine.Coroutine> coroutines = new System.Collections.Generic.List<UnityEngine.Coroutine>();
      foreach (System.Collections.Generic.KeyValuePair<int, UnityEngine.Coroutine> keyValuePair in dicKeyCoroutine) {
        coroutines.Add(keyValuePair.Value);
      }
      return coroutines;
    }
  }
  /// <summary>
  /// Dictionary.Add throws on a key that is already present, so each key can have only one live
  /// registration at a time.
  /// </summary>
  public void AddCoroutineList(int key, UnityEngine.Coroutine coroutine) {
    dicKeyCoroutine.Add(key, coroutine);
  }
  public void RemoveCoroutine(int key) {
    dicKeyCoroutine.Remove(key);
  }
  /// <summary>
  /// Replaces the dictionary rather than clearing it; lists taken earlier through CoroutineList are
  /// unaffected.
  /// </summary>
  public void RemoveAllCoroutine() {
    dicKeyCoroutine = new System.Collections.Generic.Dictionary<int, UnityEngine.Coroutine>();
  }
  /// <summary>
  /// Returns null for an unknown key, and also after the coroutine has finished and
  /// ControlCoroutine has removed it.
  /// </summary>
  public UnityEngine.Coroutine GetCoroutineByKey(int key) {
    return (!dicKeyCoroutine.ContainsKey(key)) ? null : dicKeyCoroutine[key];
  }
  /// <summary>
  /// Starts the routine on mono, registers it under key, waits for it to complete and then
  /// unregisters it. The caller must yield or start this wrapper, or the removal never runs.
  /// </summary>
  public System.Collections.IEnumerator ControlCoroutine(UnityEngine.MonoBehaviour mono, int key, System.Collections.IEnumerator corouine) {
    UnityEngine.Coroutine co = mono.StartCoroutine(corouine);
    AddCoroutineList(key, co);
    yield return co;
    RemoveCoroutine(key);
    yield break;
  }
  /// <summary>
  /// String-method variant that starts the coroutine by name. A null value picks the StartCoroutine
  /// overload without an argument; any other value is passed as the single argument.
  /// </summary>
  public System.Collections.IEnumerator ControlCoroutine(UnityEngine.MonoBehaviour mono, int key, string methodName, object value = null) {
    UnityEngine.Coroutine co = null;
    if (value == null) {
      co = mono.StartCoroutine(methodName);
    } else {
      co = mono.StartCoroutine(methodName, value);
    }
    AddCoroutineList(key, co);
    yield return co;
    RemoveCoroutine(key);
    yield break;
  }
  /// <summary>
  /// Requests the login-bonus screen. The callback, when given, runs inside that screen's setup
  /// action. Returns ReqScreen's result.
  /// </summary>
  public static bool ReqScreenMyPage(System.Action callback = null) {
    System.Action<UIScreenLoginBonus> action = new System.Action<UIScreenLoginBonus>(    (x) => {
        if (callback != null) {
          callback();
        }
    });
    return RsGUIManager.ReqScreen("UIScreenLoginBonus", true, false, false, action);
  }
  /// <summary>
  /// True when the login bonus was not cancelled and either normal rewards or at least one special
  /// bonus exist.
  /// </summary>
  public static bool IsExistLoginBonus {
    get {
      return !IsLoginBonusCancel && (IsExistLoginNormal() || IsExistLoginSpecial());
    }
  }
  /// <summary>
  /// True unless the sub-tutorial that follows the first event is set to boot.
  /// </summary>
  public static bool IsNotLockOpenCampiagn() {
    return !RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT);
  }
  /// <summary>
  /// Waits for the controller's animation time plus CLICK_WAIT_TIME (0.1 s), then invokes callback,
  /// so a click reacts after its animation. callback must not be null.
  /// </summary>
  public static System.Collections.IEnumerator PlayAnimationTransformControllerForClick(AnimationTransformController controller, System.Action callback) {
    yield return new UnityEngine.WaitForSeconds(controller.Time + CLICK_WAIT_TIME);
    callback();
    yield break;
  }
  /// <summary>
  /// Starts _PlayAnimator on this singleton and returns its coroutine.
  /// </summary>
  public UnityEngine.Coroutine PlayAnimator(string bundleName, System.Action callback = null, bool isRemoveAllScreen = true) {
    return RsUtil.StartCoroutineSafe(this, _PlayAnimator(bundleName, callback, isRemoveAllScreen));
  }
  /// <summary>
  /// With isRemoveAllScreen, it fades to black, removes the screen, shows a dummy screen and drops
  /// the fade instantly, waiting on each step's callback. It then loads bundleName and instantiates
  /// it. It hooks the end callback of an AnimatorBaseControl, or else of a
  /// UIPartsAnimatorSupporter. When that callback fires, it destroys the instance and calls
  /// callback.
  /// </summary>
  private System.Collections.IEnumerator _PlayAnimator(string bundleName, System.Action callback = null, bool isRemoveAllScreen = true) {
    if (isRemoveAllScreen) {
      bool isFinish = false;
      RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.NORMAL, () => {
        isFinish = true;
      }, false);
      while (!isFinish) {
        yield return null;
      }
      RsGUIManager.RemoveScreen(false, null, false);
      isFinish = false;
      System.Action<UIScreenDummy> action = new System.Action<UIScreenDummy>(      (screen) => {
        isFinish = true;
      });
      RsGUIManager.ReqScreen("UIScreenDummy", true, false, false, action);
      while (!isFinish) {
        yield return null;
      }
      isFinish = false;
      RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NONE, () => {
        isFinish = true;
      }, false);
      while (!isFinish) {
        yield return null;
      }
    }
    // Cleared before loading so a flag left by an earlier animation cannot end this wait at once.
    isFinishAnimatorCallback = false;
    UnityEngine.GameObject assetBundleObject = null;
    yield return RsSingleton<RsAssetManager>.Instance.LoadAsync(bundleName,     delegate(UnityEngine.GameObject x) {
      if (x != null) {
        UnityEngine.GameObject animationObject = UnityEngine.Object.Instantiate<UnityEngine.GameObject>(x);
        AnimatorBaseControl componentInChildren = animationObject.GetComponentInChildren<AnimatorBaseControl>();
        if (componentInChildren != null) {
          // AnimatorBaseControl wins when both components exist. If the prefab has neither
          // component, or the load returns null, nothing sets the flag and the loop below keeps
          // waiting.
          componentInChildren.endCallback = new System.Action(FinishAnimatorCallback);
        } else {
          UIPartsAnimatorSupporter componentInChildren2 = animationObject.GetComponentInChildren<UIPartsAnimatorSupporter>();
          if (componentInChildren2 != null) {
            componentInChildren2.callback = new System.Action(FinishAnimatorCallback);
          }
        }
        assetBundleObject = animationObject;
      }
    });
    while (!isFinishAnimatorCallback) {
      yield return null;
    }
    if (assetBundleObject != null) {
      UnityEngine.Object.Destroy(assetBundleObject);
    }
    if (callback != null) {
      callback();
    }
    yield break;
  }
  private void FinishAnimatorCallback() {
    isFinishAnimatorCallback = true;
  }
  /// <summary>
  /// Splits the new total of both deck max costs evenly, gives the odd point to attack, and returns
  /// the increase each side needs. Example: attack 10, defense 7 and addNum 4 give a total of 21,
  /// half 10, remainder 1. So attack gets +1 (to 11) and defense +3 (to 10).
  /// </summary>
  public static APIRequestUserSetMp GetRequestAddCost(int addNum) {
    APIRequestUserSetMp apirequestUserSetMp = new APIRequestUserSetMp();
    uUserStatusData playerInfo = masterDataManager.Instance.UserStatus.playerInfo;
    int totalCost = playerInfo.attackDeckMaxCost + playerInfo.defenseDeckMaxCost + addNum;
    int remainder = totalCost % 2;
    int halfCost = totalCost / 2;
    apirequestUserSetMp.attack = halfCost + remainder - playerInfo.attackDeckMaxCost;
    apirequestUserSetMp.defense = halfCost - playerInfo.defenseDeckMaxCost;
    return apirequestUserSetMp;
  }
  /// <summary>
  /// Clears the texture and material first so the old image does not stay visible during the load.
  /// Then returns the first entry for key whose start and end times contain the server time.
  /// DateTime.Parse throws if that time string is malformed.
  /// </summary>
  private static GeneralAssetBundleData GetEnableAsset(UITexture texure, string key) {
    texure.mainTexture = null;
    texure.material = null;
    string time = masterDataManager.Instance.UserTime.dateTime;
    System.DateTime dateTime = System.DateTime.Parse(time);
    return masterDataManager.Instance.MasterGeneralAssetBundleList.Find((GeneralAssetBundleData x) => x.GeneralAssetbundleKey == key && IsIncludeBetweenStartEndTime(dateTime, x.StartTime, x.EndTime, 0, false));
  }
  /// <summary>
  /// Same lookup as GetEnableAsset without touching a texture. Returns null when no entry for key
  /// is active now.
  /// </summary>
  public static GeneralAssetBundleData GetEnableAssetData(string key) {
    string time = masterDataManager.Instance.UserTime.dateTime;
    System.DateTime dateTime = System.DateTime.Parse(time);
    return masterDataManager.Instance.MasterGeneralAssetBundleList.Find((GeneralAssetBundleData x) => x.GeneralAssetbundleKey == key && IsIncludeBetweenStartEndTime(dateTime, x.StartTime, x.EndTime, 0, false));
  }
  /// <summary>
  /// Needs a currently active entry for key, because its AssetbundleName is read directly. The
  /// texture is assigned when the async load calls back.
  /// </summary>
  public static UnityEngine.Coroutine LoadAssetBundleTexture(string key, UITexture texure) {
    GeneralAssetBundleData enableAsset = GetEnableAsset(texure, key);
    return RsSingleton<RsAssetManager>.Instance.LoadAsync(enableAsset.AssetbundleName,     delegate(UnityEngine.Texture x) {
      texure.mainTexture = x;
    });
  }
  public static UnityEngine.Coroutine LoadAssetBundleMaterial(string key, UITexture texure) {
    GeneralAssetBundleData enableAsset = GetEnableAsset(texure, key);
    return RsSingleton<RsAssetManager>.Instance.LoadAsync(enableAsset.AssetbundleName,     delegate(UnityEngine.Material x) {
      texure.material = x;
    });
  }
  /// <summary>
  /// Runs CoUpdateAssetBundle on the UISupporter singleton rather than on the caller.
  /// </summary>
  public static UnityEngine.Coroutine UpdateAssetBundle() {
    return RsUtil.StartCoroutineSafe(RsSingleton<UISupporter>.Instance, CoUpdateAssetBundle());
  }
  /// <summary>
  /// Asks the server for the current asset bundle manifest name. When it differs from
  /// VersionDataMgr.AssetBundleVersion, the routine waits for the manifest update. The check only
  /// runs when no check is in progress and no refresh has happened yet.
  /// </summary>
  public static System.Collections.IEnumerator CoUpdateAssetBundle() {
    if (!IsLoad && !IsAssetBundleInfoRefresh) {
      LogHelper.Log("<color=#ffdead> assetbundle info checked </color>");
      IsLoad = true;
      string newManifestName = null;
      APIRequestSystemGetAssetBundleInfo request = new APIRequestSystemGetAssetBundleInfo();
      yield return APIAgent.Instance.AccessHiddenForever(request,       (APIResponseSystemGetAssetBundleInfo res) => {
        newManifestName = res.manifestName;
      }, delegate(APIError e) {
      });
      // newManifestName stays null if the request's error callback ran, because only the success
      // callback assigns it.
      if (newManifestName != VersionDataMgr.AssetBundleVersion) {
        LogHelper.Log("<color=#ffdead> load new assetbundle info </color>");
        bool isFinish = false;
        VersionDataMgr.UpdateAssetBundleManifestVersion(newManifestName, delegate(bool x) {
          isFinish = true;
          IsAssetBundleInfoRefresh = true;
        });
        while (!isFinish) {
          yield return null;
        }
      }
      LogHelper.Log("<color=#ffdead> assetbundle info check finish </color>");
      IsLoad = false;
    }
    yield break;
  }
  /// <summary>
  /// Returns the thumbnail name of the first level band whose upper bound is at or above level, or
  /// the default name. Example: uppers 10 and 20 with level 15 return the second name, and level 25
  /// returns the default. MyAtomThumbName needs at least as many entries as MyAtomLevelUpper.
  /// </summary>
  public static string GetThumbImageName(int level) {
    string result = "MyAtom_Thum_N";
    APIResponseMyAtomConfig myAtomConfig = masterDataManager.Instance.MyAtomConfig;
    if (myAtomConfig != null && myAtomConfig.MyAtomThumbName != null) {
      for (int i = 0; i < myAtomConfig.MyAtomLevelUpper.Count; i++) {
        if (level <= myAtomConfig.MyAtomLevelUpper[i]) {
          return myAtomConfig.MyAtomThumbName[i];
        }
      }
    }
    return result;
  }
  /// <summary>
  /// True only when level is exactly one above some band's upper bound, meaning the level has just
  /// crossed into a new band. Example: upper 10 with level 11 gives 10 &lt;= 10 and 11 &gt; 10, so
  /// it returns true.
  /// </summary>
  public static bool IsAtomCharacterChanged(int level) {
    if (masterDataManager.Instance.MyAtomGetInfo != null) {
      APIResponseMyAtomConfig myAtomConfig = masterDataManager.Instance.MyAtomConfig;
      if (myAtomConfig != null && myAtomConfig.MyAtomThumbName != null) {
        for (int i = 0; i < myAtomConfig.MyAtomLevelUpper.Count; i++) {
          if (level - 1 <= myAtomConfig.MyAtomLevelUpper[i] && level > myAtomConfig.MyAtomLevelUpper[i]) {
            return true;
          }
        }
      }
    }
    return false;
  }
  /// <summary>
  /// True when MyAtom info exists and its levelUpStatus is 0.
  /// </summary>
  public static bool CanLevelup() {
    return masterDataManager.Instance.MyAtomGetInfo != null && masterDataManager.Instance.MyAtomGetInfo.levelUpStatus == 0;
  }
  /// <summary>
  /// The foremost barrier blocks input while auto play runs; FinishAutoPlay removes it.
  /// </summary>
  public void StartAutoPlay() {
    isAutoPlay = true;
    RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
  }
  public void FinishAutoPlay() {
    isAutoPlay = false;
    RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
  }
  public bool IsAutoPlay() {
    return isAutoPlay;
  }
  /// <summary>
  /// Stores the tapped banner id and the display-place bit, clears any earlier banner data, then
  /// starts the transition coroutine. Success or failure is reported only through the callbacks.
  /// </summary>
  public void OnClick_BannerButton(int _bannerId, int _bannerType, System.Action _success = null, System.Action _failure = null) {
    masterDataManager.eventWork.TapBannerId = _bannerId;
    masterDataManager.eventWork.TapBannerData = null;
    m_TapBannerType = _bannerType;
    RsUtil.StartCoroutineSafe(this, co_WaitBeforeTransition(_success, _failure));
  }
  /// <summary>
  /// Fetches gacha themes, server time and the banner list in one batch, then validates the tapped
  /// banner. It must still be listed, any redirect must name a screen or dialog, and its display
  /// end must parse and lie in the future. A banner tied to a returned gacha theme opens that gacha
  /// screen; any other goes through co_BannerOpen. _failure runs on every rejection.
  /// </summary>
  private System.Collections.IEnumerator co_WaitBeforeTransition(System.Action _success = null, System.Action _failure = null) {
    bool _apiSuccess = false;
    bool _apiError = false;
    System.Collections.Generic.List<APIRequestBase> requestList = new System.Collections.Generic.List<APIRequestBase>();
    requestList.Add(new APIRequestGacha());
    requestList.Add(new APIRequestSystemGetTime());
    APIRequestSystemBannerList request = new APIRequestSystemBannerList();
    request.displayPlaceBit = m_TapBannerType;
    requestList.Add(request);
    yield return APIAgent.Instance.Access(requestList,     delegate(APIResponseGacha res) {
      m_themeList = res.themeList;
      _apiSuccess = true;
    }, delegate(APIError e) {
      // _apiSuccess doubles as a completion flag: the error path sets it too, so the wait loop
      // ends and _apiError decides what happens next.
      _apiSuccess = true;
      _apiError = true;
    }, false, false, false, false, -1, -1, 0f, false);
    while (!_apiSuccess) {
      yield return null;
    }
    if (_apiError) {
      if (_failure != null) {
        _failure();
      }
      yield break;
    }
    // Looks up the tapped banner in the banner list. A missing banner shows a message dialog, and
    // _failure runs when that dialog returns.
    masterDataManager.eventWork.TapBannerData = masterDataManager.Instance.SystemBannerList.bannerList.Find((APIResponseSystemBannerListData x) => x.bannerId == masterDataManager.eventWork.TapBannerId);
    APIResponseSystemBannerListData _bannerData = masterDataManager.eventWork.TapBannerData;
    if (_bannerData == null) {
      UIDialogMsg.ShowDialog(string.Empty, "すでに終了しています", UIDialog.CommandType.OK, (int x) => {
        if (_failure != null) {
          _failure();
        }
      });
      yield break;
    }
    System.DateTime _nowTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
    bool isScreen = true;
    GuiScreenData _targetScreenData = null;
    GuiDialogData _targetDialogData = null;
    // A redirectId of 0 skips this check and keeps isScreen true. A non-zero id must match a
    // screen row or a dialog row. The target counts as a dialog only when no named screen exists
    // and a named dialog does.
    if (_bannerData.redirectId != 0) {
      _targetScreenData = masterDataManager.Instance.MasterGuiScreenList.Find((GuiScreenData x) => x.screenid == _bannerData.redirectId);
      _targetDialogData = masterDataManager.Instance.MasterGuiDialogList.Find((GuiDialogData x) => x.dialogid == _bannerData.redirectId);
      if (_targetScreenData == null && _targetDialogData == null) {
        if (_failure != null) {
          _failure();
        }
        yield break;
      }
      if (!(_targetScreenData != null && _targetScreenData.screenname != string.Empty) && _targetDialogData != null && _targetDialogData.dialogname != string.Empty) {
        isScreen = false;
      }
    }
    // A display end that fails to parse fails the tap outright, without showing the message
    // dialog.
    System.DateTime _endTime = _nowTime;
    if (!System.DateTime.TryParse(_bannerData.displayEndTime, out _endTime)) {
      if (_failure != null) {
        _failure();
      }
      yield break;
    }
    if (_nowTime >= _endTime) {
      UIDialogMsg.ShowDialog(string.Empty, "すでに終了しています", UIDialog.CommandType.OK, (int x) => {
        if (_failure != null) {
          _failure();
        }
      });
      yield break;
    }
    // Resets the previous tap's theme so a banner without a gacha theme never reuses it.
    m_gachaTheme = null;
    m_gachaThemeData = null;
    if (_bannerData.gachaThemeId != 0) {
      // Searches only server-returned themes that have a master row. The first theme whose id
      // equals the banner's gachaThemeId wins.
      foreach (APIResponseGachaTheme apiresponseGachaTheme in m_themeList) {
        int gachaThemeId = apiresponseGachaTheme.gachaThemeId;
        GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
        if (gachaThemeData != null) {
          if (gachaThemeData.GachaThemeId == _bannerData.gachaThemeId) {
            m_gachaTheme = apiresponseGachaTheme;
            m_gachaThemeData = gachaThemeData;
            break;
          }
        }
      }
    }
    // The banner counts as new until its new flag has been saved.
    bool _isNew = !RsSingleton<SaveDataManager>.Instance.GetNewEventBannerFlag(masterDataManager.eventWork.TapBannerId);
    if (m_gachaTheme != null && m_gachaThemeData != null) {
      // Once the gacha screen is set up, this path marks the banner, and any new theme version, as
      // seen. It then passes the screen a Clone of the theme and the theme's DisplayData4 as
      // sub-category. It uses _targetScreenData, so a gacha banner needs a redirectId that matches
      // a screen row.
      System.Action<UIScreenGachaBase> action = delegate(UIScreenGachaBase screen) {
        if (_isNew || this.IsNewGachaBanner(this.m_gachaThemeData)) {
          RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(masterDataManager.eventWork.TapBannerId, true);
          this.CheckNewGachaBanner(this.m_gachaThemeData);
        }
        screen.gachaTheme = this.m_gachaTheme.Clone();
        screen.categorySubId = this.m_gachaThemeData.DisplayData4;
      };
      RsGUIManager.ReqScreen(_targetScreenData.screenname, true, false, false, action);
    } else {
      // A new banner that leads to a screen calls _success and saves its new flag before the
      // transition starts. The transition callback does the same for any new banner.
      if (isScreen && _isNew) {
        if (_success != null) {
          _success();
        }
        RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(masterDataManager.eventWork.TapBannerId, true);
        RsSingleton<SaveDataManager>.Instance.Save();
      }
      this.ReqTransitionFromIdOrWebViewPathOrBrowser(_bannerData, delegate(int _v) {
        if (_success != null) {
          _success();
        }
        if (_isNew) {
          RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(masterDataManager.eventWork.TapBannerId, true);
          RsSingleton<SaveDataManager>.Instance.Save();
        }
      });
    }
    yield break;
  }
  /// <summary>
  /// New when the theme is not in the saved banner list, or when the saved version is older than
  /// the master Version.
  /// </summary>
  private bool IsNewGachaBanner(GachaThemeData _themeData) {
    bool result = false;
    short bannerIndex = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(_themeData.GachaThemeId, false);
    if (bannerIndex >= 0) {
      if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[(int)bannerIndex] < _themeData.Version) {
        result = true;
      }
    } else {
      result = true;
    }
    return result;
  }
  /// <summary>
  /// Records the theme's current version and saves, so IsNewGachaBanner returns false until Version
  /// rises.
  /// </summary>
  private void CheckNewGachaBanner(GachaThemeData _themeData) {
    int gachaThemeId = _themeData.GachaThemeId;
    RsSingleton<SaveDataManager>.Instance.GachaBannerListAdd(gachaThemeId, _themeData.Version);
    RsSingleton<SaveDataManager>.Instance.Save();
  }
  private void ReqTransitionFromIdOrWebViewPathOrBrowser(APIResponseSystemBannerListData _bannerData, System.Action<int> _callback = null) {
    RsUtil.StartCoroutineSafe(this, co_BannerOpen(_bannerData, _callback));
  }
  /// <summary>
  /// Runs the monitor check first, then opens the first target the banner defines, in this order:
  /// external browser URL, web view path, then a screen or dialog found by redirectId. Some screens
  /// need a top API call before they open. A redirectId of 10000 also opens the friend dialog.
  /// </summary>
  private System.Collections.IEnumerator co_BannerOpen(APIResponseSystemBannerListData _bannerData, System.Action<int> _callback = null) {
    yield return RsUtil.StartCoroutineSafe(this, co_CheckMonitor(_bannerData.bannerId));
    if (!RsUtil.IsNullOrEmpty(_bannerData.externalBrowserUrl)) {
      UnityEngine.Application.OpenURL(_bannerData.externalBrowserUrl);
      // Waits 0.1 s after OpenURL before calling back with 0.
      yield return new UnityEngine.WaitForSeconds(0.1f);
      if (_callback != null) {
        _callback(0);
      }
      yield break;
    }
    if (!RsUtil.IsNullOrEmpty(_bannerData.webViewPath)) {
      // A displayData4 of 1 opens the web view in external-web mode. The dialog receives _callback
      // directly.
      bool isExternalWeb = _bannerData.displayData4 == 1;
      UIDialogWebView.ShowDialog("お知らせ", _bannerData.webViewPath, UIDialog.CommandType.OK, _callback, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false, isExternalWeb);
      yield break;
    }
    bool isScreen = true;
    string _targetPath = string.Empty;
    GuiScreenData _targetScreenData = masterDataManager.Instance.MasterGuiScreenList.Find((GuiScreenData x) => x.screenid == _bannerData.redirectId);
    GuiDialogData _targetDialogData = masterDataManager.Instance.MasterGuiDialogList.Find((GuiDialogData x) => x.dialogid == _bannerData.redirectId);
    // Screens are preferred over dialogs when both rows exist with names. With neither,
    // _targetPath stays empty and nothing opens here.
    if (_targetScreenData != null && _targetScreenData.screenname != string.Empty) {
      _targetPath = _targetScreenData.screenname;
    } else if (_targetDialogData != null && _targetDialogData.dialogname != string.Empty) {
      _targetPath = _targetDialogData.dialogname;
      isScreen = false;
    }
    if (_targetPath != string.Empty) {
      if (isScreen) {
        // These two screens fetch their top data first. The callback and the screen request run
        // only on success, and an API error does nothing further.
        if (_targetPath == "Fullmoon/UIScreenFullMoonTop") {
          APIAgent.Instance.AccessFullMoonTop(delegate(uFullMoonQuestList res) {
            if (_callback != null) {
              _callback(0);
            }
            UIFullMoon.ReqScreenTop();
          }, delegate(APIError e) {
          });
        } else if (_targetPath == "Mine/UIScreenMineTop") {
          APIAgent.Instance.AccessMineTop(delegate(uMineQuestList res) {
            if (_callback != null) {
              _callback(0);
            }
            RsGUIManager.ReqScreen(_targetPath, true, false, false, null);
          }, delegate(APIError e) {
          });
        } else {
          if (_callback != null) {
            _callback(0);
          }
          RsGUIManager.ReqScreen(_targetPath, true, false, false, null);
        }
      } else {
        RsGUIManager.ReqDialog(_targetPath, true, _callback, null, false);
      }
    }
    // Runs after the lookup above, whatever its result; 10000 equals SPECIAL_PAGE_ID.APPLY_FRIEND.
    // The friend dialog shows the unapproved list. When it returns, it refreshes the social top
    // screen if that screen is current.
    switch (_bannerData.redirectId) {
      case 10000: {
        UIDialogFriend friendDialog = RsGUIManager.ReqDialog<UIDialogFriend>("Others/UIDialogFriend", true, 
          delegate(int _v) {
          UIScreen currentScreen2 = RsGUIManager.currentScreen2;
          if (currentScreen2 != null) {
            if (currentScreen2.name == "UIScreenSocialTop") {
              ((UIScreenSocialTop)currentScreen2).Reflesh();
            }
          }
        }, null);
        friendDialog.ListType = (UIDialogFriend.eListType.UNAPPROVED);
        break;
      }
    }
  }
  /// <summary>
  /// Handles a banner's first-click monitor. When a firstClick monitor row exists for the banner
  /// and its reward flag is unset, it calls the monitor API, shows any reward notice and waits for
  /// the notice to close. Without a monitor row, no request is sent and no flags change; the save
  /// still runs.
  /// </summary>
  private System.Collections.IEnumerator co_CheckMonitor(int _bannerId) {
    bool _isNew = !RsSingleton<SaveDataManager>.Instance.GetNewEventBannerFlag(_bannerId);
    bool _isReward = !RsSingleton<SaveDataManager>.Instance.GetRewardEventBannerFlag(_bannerId);
    int _monitorId = 0;
    LogHelper.Log(">@>@>@>@> _isNew : " + _isNew);
    LogHelper.Log(">@>@>@>@> _isReward : " + _isReward);
    MonitorData _Monitor = masterDataManager.Instance.MasterMonitorList.Find((MonitorData x) => x.Name == "firstClick" && x.MonitorValue == _bannerId);
    if (_Monitor != null) {
      _monitorId = _Monitor.MonitorId;
    } else {
      _isNew = false;
      _isReward = false;
    }
    bool m_isWaitNext = true;
    // m_isWaitNext only goes false on the API path. Every outcome of the request sets it back: no
    // response, no reward, an error, or the reward notice closing.
    if (_isReward) {
      m_isWaitNext = false;
      APIRequestSystemUserMonitor _request = new APIRequestSystemUserMonitor();
      _request.monitorId = _monitorId;
      APIAgent.Instance.AccessHidden(_request,       delegate(uUserMonitor res) {
        if (res != null) {
          if (res.monitoringFlg == 1) {
            string rewardText = "報酬";
            int index = 0;
            // Each reward replaces rewardText, so only the last reward's name is shown. The newline is
            // added before the next reward would overwrite it.
            int count = res.rewardList.rewardList.Count;
            bool isMultiple = count > 1;
            foreach (uUserMonitorRewardData uuserMonitorRewardData in res.rewardList.rewardList) {
              rewardText = uuserMonitorRewardData.GetRewardNameWithNum();
              if (index < count - 1 && isMultiple) {
                rewardText += "\n";
              }
              index++;
            }
            UIDialogNotice uidialogNotice = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null, null);
            uidialogNotice.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, rewardText + "が\nプレゼントボックスへ送られました",             delegate() {
              m_isWaitNext = true;
            }, 1);
          } else {
            m_isWaitNext = true;
          }
        } else {
          m_isWaitNext = true;
        }
        // Both flags are set after any successful response, rewarded or not, so _isReward is false
        // for this banner on later taps.
        RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
        RsSingleton<SaveDataManager>.Instance.SetRewardEventBannerFlag(_bannerId, true);
      }, delegate(APIError e) {
        m_isWaitNext = true;
      });
    } else if (_isNew) {
      RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
      m_isWaitNext = true;
    } else {
      m_isWaitNext = true;
    }
    while (!m_isWaitNext) {
      yield return null;
    }
    // Saves after the wait so flags set in the API callback are included.
    RsSingleton<SaveDataManager>.Instance.Save();
    yield return null;
    yield break;
  }
  private static bool IsKira(CardData cardData) {
    return cardData.KiraFlg;
  }
  /// <summary>
  /// Forwards the texture's width and depth to the GameObject overload.
  /// </summary>
  public static void FilterAddCardEffectIcon(UITexture texture, int cardId) {
    UISupporter.FilterAddCardEffectIcon(texture.gameObject, texture.width, texture.depth, cardId);
  }
  /// <summary>
  /// Adds the kira icon effect, for kira cards only. The effect is drawn one depth above parent, or
  /// at -1 when depth is negative, and takes the parent's SortingLayer order, or -1 when there is
  /// none. Example: depth 5 gives effect depth 6.
  /// </summary>
  public static void FilterAddCardEffectIcon(UnityEngine.GameObject parent, int width, int depth, int cardId) {
    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
    if (cardData == null || !IsKira(cardData)) {
      return;
    }
    UIPartsCardEffect uipartsCardEffect = RsGUIManager.CreateUI<UIPartsCardEffect>("UIPartsCardEffect", parent, true);
    RsUtil.SetLayer(uipartsCardEffect.gameObject, parent.layer);
    SortingLayer sortingLayer = parent.GetComponent<SortingLayer>();
    uipartsCardEffect.Boot(UIPartsCardEffect.TOGGLE_TYPE.KIRA_ICON, width, (depth >= 0) ? (depth + 1) : (-1), (sortingLayer == null) ? (-1) : sortingLayer.OrderInLayer, parent.transform.localScale.x);
  }
  public static void FilterAddCardEffectImage(UITexture texture, int cardId) {
    UISupporter.FilterAddCardEffectImage(texture.gameObject, texture.width, texture.depth, cardId);
  }
  /// <summary>
  /// Unlike the icon version, adds an effect for any card, choosing the kira or normal image. It
  /// does nothing when parent already has a UIPartsCardEffect among its children, so repeated calls
  /// add only one.
  /// </summary>
  public static void FilterAddCardEffectImage(UnityEngine.GameObject parent, int width, int depth, int cardId) {
    CardData cardData = masterDataManager.Instance.GetCardData(cardId);
    if (cardData == null) {
      return;
    }
    UIPartsCardEffect.TOGGLE_TYPE toggle_TYPE = IsKira(cardData) ? UIPartsCardEffect.TOGGLE_TYPE.KIRA_IMAGE : UIPartsCardEffect.TOGGLE_TYPE.NORMAL_IMAGE;
    UIPartsCardEffect uipartsCardEffect = parent.GetComponentInChildren<UIPartsCardEffect>();
    if (uipartsCardEffect != null) {
      return;
    }
    uipartsCardEffect = RsGUIManager.CreateUI<UIPartsCardEffect>("UIPartsCardEffect", parent, true);
    RsUtil.SetLayer(uipartsCardEffect.gameObject, parent.layer);
    SortingLayer sortingLayer = parent.GetComponent<SortingLayer>();
    uipartsCardEffect.Boot(toggle_TYPE, width, (depth >= 0) ? (depth + 1) : (-1), (sortingLayer == null) ? (-1) : sortingLayer.OrderInLayer, parent.transform.localScale.x);
  }
  /// <summary>
  /// Shows a quest's clear reward in the coin dialog and waits until the dialog returns. A missing
  /// or non-item reward is logged and replaced with a fixed single-item reward, so the dialog still
  /// opens.
  /// </summary>
  public System.Collections.IEnumerator CoinGetEffect(UITexture tmpTexture, int clearId) {
    ExtendRewardData reward = GetWorldStageClearReward(clearId);
    if (reward == null || reward.AssetCategoryId != masterDataManager.eAssetCategory.ITEM) {
      LogHelper.LogWarning("illigal no reward : clearQuestId = " + clearId);
      reward = new ExtendRewardData();
      reward.AssetCategoryId = masterDataManager.eAssetCategory.ITEM;
      reward.AssetValue = 67;
      reward.AssetNum = 1;
    }
    // The loaded texture is stored on tmpTexture while its object is hidden; the dialog receives
    // that texture as a Texture2D.
    yield return RsSingleton<RsAssetManager>.Instance.LoadItemImageNoFlameAsync(reward.AssetValue, (UnityEngine.Texture2D x) => {
      tmpTexture.mainTexture = x;
      tmpTexture.gameObject.SetActive(false);
    });
    string itemName = AssetSupport.GetAssetNameAndNum(reward.AssetCategoryId, reward.AssetValue, reward.AssetNum);
    string itemDescription = AssetSupport.GetAssetDescription(reward.AssetCategoryId, reward.AssetValue);
    bool m_isWait = false;
    UIDialogAnimGetCoin uiforecastDialog = RsGUIManager.ReqDialog<UIDialogAnimGetCoin>("UIDialogAnimGetCoin", true, null, null);
    uiforecastDialog.Boot(itemName, tmpTexture.mainTexture as UnityEngine.Texture2D, string.Empty, itemDescription, 
      delegate {
        m_isWait = true;
      });
    while (!m_isWait) {
      yield return null;
    }
    yield break;
  }
  /// <summary>
  /// Reads a simple-number master flag; true when its value parses to an integer above 0.
  /// </summary>
  public static bool IsEnableDelayPointGet {
    get {
      return UISupporter.GetSimpleNumberBool("AVALON_WAR_IS_ENABLE_POINT_GET_DELAY");
    }
  }
  /// <summary>
  /// Returns its input unchanged.
  /// </summary>
  public static int FilterRaidbossId(int raidbossId) {
    return raidbossId;
  }
  /// <summary>
  /// Builds an OK or OK/cancel dialog from a message row. An empty or "0" cancel label means a
  /// single OK button, and a title of "0" means no title. prefix goes before the message. OK runs
  /// successCB; any other result runs cancelCB.
  /// </summary>
  public static void ReqDialogMsg(DialogMessageDataBase master, System.Action successCB, System.Action cancelCB, string prefix = "") {
    UIDialog.CommandType type = UIDialog.CommandType.OK2;
    if (master.CancelButton == string.Empty || master.CancelButton == "0") {
      type = UIDialog.CommandType.OK;
    }
    string title = master.MessageTitle;
    if (master.MessageTitle == "0") {
      title = string.Empty;
    }
    UIDialogMsg uidialogMsg = UIDialogMsg.ShowDialog(title, prefix + master.Message, type, delegate(int x) {
      if (x == RsCommandValue.OK) {
        if (successCB != null) {
          successCB();
        }
      } else if (cancelCB != null) {
        cancelCB();
      }
    });
    string btn = master.CancelButton;
    if (btn == "0") {
      btn = string.Empty;
    }
    uidialogMsg.SetButtons(master.OkButton, btn);
  }
  /// <summary>
  /// Looks up a social message by key and shows it through ReqDialogMsg. An unknown key is logged
  /// and nothing is shown, so neither callback runs.
  /// </summary>
  public static void ReqSocialMsg(string key, System.Action successCB = null, System.Action cancelCB = null, string prefix = "") {
    SocialDialogMessageData socialDialogMessageData = masterDataManager.Instance.MasterSocialDialogMessageList.Find((SocialDialogMessageData x) => x.MessageKey == key);
    if (socialDialogMessageData == null) {
      LogHelper.LogWarning("illigal no exist social message key = " + key);
      return;
    }
    UISupporter.ReqDialogMsg(socialDialogMessageData, successCB, cancelCB, prefix);
  }
  /// <summary>
  /// Same as ReqSocialMsg, using the validation message table.
  /// </summary>
  public static void ReqValidateMsg(string key, System.Action successCB = null, System.Action cancelCB = null, string prefix = "") {
    ValidateDialogMessageData validateDialogMessageData = masterDataManager.Instance.MasterValidateDialogMessageList.Find((ValidateDialogMessageData x) => x.MessageKey == key);
    if (validateDialogMessageData == null) {
      LogHelper.LogWarning("illigal no exist validate message key = " + key);
      return;
    }
    UISupporter.ReqDialogMsg(validateDialogMessageData, successCB, cancelCB, prefix);
  }
  /// <summary>
  /// Shows the MASTER_NOT_FOUND validation message; OK forces a return to the top screen through
  /// ForceMoveTop.
  /// </summary>
  public static void ReqMasterErrMsg() {
    UISupporter.ReqValidateMsg("MASTER_NOT_FOUND", delegate {
      UISupporter.ForceMoveTop();
    }, null, string.Empty);
  }
  /// <summary>
  /// Shows an error row's message, with no title, after filling placeholders from the Error*Name
  /// fields. OK runs successCB and then the cb_OkAct slot chosen by ActionType; any other button
  /// runs cancelCB.
  /// </summary>
  private static void ReqErrorDialogMsg(ErrorDialogMessageData master, System.Action successCB, System.Action cancelCB, string prefix = "") {
    UIDialog.CommandType type = UIDialog.CommandType.OK2;
    if (master.CancelButton == string.Empty || master.CancelButton == "0") {
      type = UIDialog.CommandType.OK;
    }
    string title = string.Empty;
    string message = master.Message;
    message = message.Replace("[#TARGET_USER_NAME]", (!RsUtil.IsNullOrEmpty(UISupporter.ErrorUserName)) ? UISupporter.ErrorUserName : "このユーザー");
    message = message.Replace("[#TARGET_GUILD_NAME]", (!RsUtil.IsNullOrEmpty(UISupporter.ErrorGuildName)) ? UISupporter.ErrorGuildName : "このギルド");
    message = message.Replace("[#TARGET_GUILD_NAME_1]", (!RsUtil.IsNullOrEmpty(UISupporter.ErrorGuildName1)) ? UISupporter.ErrorGuildName1 : "他のギルド");
    message = message.Replace("[#TARGET_GUILD_NAME_2]", (!RsUtil.IsNullOrEmpty(UISupporter.ErrorGuildName2)) ? UISupporter.ErrorGuildName2 : "このギルド");
    // Clearing here limits the names to this one dialog, so a caller must set them again before
    // each error request.
    UISupporter.ErrorUserName = string.Empty;
    UISupporter.ErrorGuildName = string.Empty;
    UISupporter.ErrorGuildName1 = string.Empty;
    UISupporter.ErrorGuildName2 = string.Empty;
    int _actionType = master.ActionType;
    bool _isGuestInfoOpen = false;
    // These two error codes pass true as the last ShowDialog argument below.
    if (master.ErrorCode == "ERROR_KEY_E-RE12") {
      _isGuestInfoOpen = true;
    } else if (master.ErrorCode == "ERROR_KEY_E-AL24") {
      _isGuestInfoOpen = true;
    }
    UIDialogMsg uidialogMsg = UIDialogMsg.ShowDialog(title, message, type, delegate(int x) {
      if (x == RsCommandValue.OK) {
        if (successCB != null) {
          successCB();
        }
        // ActionType 1 to 5 selects cb_OkAct to cb_OkAct5. The slot is cleared after it runs, so
        // it fires once. Any other ActionType runs only successCB.
        if (_actionType == 1) {
          if (UISupporter.cb_OkAct != null) {
            UISupporter.cb_OkAct();
            UISupporter.cb_OkAct = null;
          }
        } else if (_actionType == 2) {
          if (UISupporter.cb_OkAct2 != null) {
            UISupporter.cb_OkAct2();
            UISupporter.cb_OkAct2 = null;
          }
        } else if (_actionType == 3) {
          if (UISupporter.cb_OkAct3 != null) {
            UISupporter.cb_OkAct3();
            UISupporter.cb_OkAct3 = null;
          }
        } else if (_actionType == 4) {
          if (UISupporter.cb_OkAct4 != null) {
            UISupporter.cb_OkAct4();
            UISupporter.cb_OkAct4 = null;
          }
        } else if (_actionType == 5 && UISupporter.cb_OkAct5 != null) {
          UISupporter.cb_OkAct5();
          UISupporter.cb_OkAct5 = null;
        }
      } else if (cancelCB != null) {
        cancelCB();
      }
    }, false, _isGuestInfoOpen);
    string btn = master.CancelButton;
    if (btn == "0") {
      btn = string.Empty;
    }
    uidialogMsg.SetButtons(master.OkButton, btn);
  }
  /// <summary>
  /// Finds the error row by exact code, then by the code's first 16 characters. Example: an
  /// 18-character code with no exact row is retried with its first 16 characters. When neither row
  /// exists, a raw message naming the key is shown and OK runs successCB.
  /// </summary>
  public static void ReqErrorMsg(string key, System.Action successCB = null, System.Action cancelCB = null, string prefix = "") {
    ErrorDialogMessageData errorDialogMessageData = masterDataManager.Instance.MasterErrorDialogMessageList.Find((ErrorDialogMessageData x) => x.ErrorCode == key);
    if (errorDialogMessageData == null) {
      string short_key = (key.Length > 16) ? key.Substring(0, 16) : key;
      ErrorDialogMessageData errorDialogMessageData2 = masterDataManager.Instance.MasterErrorDialogMessageList.Find((ErrorDialogMessageData x) => x.ErrorCode == short_key);
      if (errorDialogMessageData2 == null) {
        LogHelper.LogWarning("illigal no exist social message key = " + key);
        UIDialogMsg.ShowDialog(string.Empty, "no exist key : " + key, string.Empty, UIDialog.CommandType.OK, delegate(int x) {
          if (successCB != null) {
            successCB();
          }
        }, false, UIScreen.Tag.Barrier, false);
      } else {
        UISupporter.ReqErrorDialogMsg(errorDialogMessageData2, successCB, cancelCB, prefix);
      }
    } else {
      UISupporter.ReqErrorDialogMsg(errorDialogMessageData, successCB, cancelCB, prefix);
    }
  }
  /// <summary>
  /// Sets the particle so that emission and renderers, children included, start enabled when it is
  /// later activated, and leaves it inactive.
  /// </summary>
  public static void SetupAwake(ParticleActivation particle) {
    particle.enableEmissionOnStart = true;
    particle.enableRendererOnStart = true;
    particle.includeChildren = true;
    particle.gameObject.SetActive(false);
  }
  /// <summary>
  /// Shows or hides a particle and its controller together.
  /// </summary>
  public static void SetActive(ParticleActivation particle, AnimationTransformController controller, bool isActive) {
    particle.gameObject.SetActive(isActive);
    controller.gameObject.SetActive(isActive);
  }
  /// <summary>
  /// Resolves the event's category name, using "normal" for types not in dicCategoryName, including
  /// NONE. Returns the id of the first world master row in that category, or 0 when none is found
  /// or WorldM is not loaded.
  /// </summary>
  public static int GetWorldIdForEvent(EVENT_TYPE type) {
    string categoryName = "normal";
    if (UISupporter.dicCategoryName.ContainsKey(type)) {
      categoryName = UISupporter.dicCategoryName[type];
    }
    if (masterDataManager.Instance.WorldM == null) {
      return 0;
    }
    uWorldListData uworldListData = masterDataManager.Instance.WorldM.masterData.worldM.Find((uWorldListData x) => x.worldCategory == categoryName);
    return (uworldListData == null) ? 0 : uworldListData.worldId;
  }
  /// <summary>
  /// Returns the ids of every world master row in the event's category, in master order. The array
  /// is empty when nothing matches, and the result is null when WorldM is not loaded.
  /// </summary>
  public static int[] GetWorldIdListForEvent(EVENT_TYPE type) {
    string categoryName = "normal";
    if (UISupporter.dicCategoryName.ContainsKey(type)) {
      categoryName = UISupporter.dicCategoryName[type];
    }
    if (masterDataManager.Instance.WorldM == null) {
      return null;
    }
    List<uWorldListData> worlds = masterDataManager.Instance.WorldM.masterData.worldM.FindAll((uWorldListData x) => x.worldCategory == categoryName);
    if (worlds != null) {
      List<int> worldIds = new List<int>();
      using (List<uWorldListData>.Enumerator enumerator = worlds.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          uWorldListData uworldListData = enumerator.Current;
          worldIds.Add(uworldListData.worldId);
        }
      }
      return worldIds.ToArray();
    }
    return null;
  }
  /// <summary>
  /// Finds the start/end override row for a world in world_m; null when it is missing.
  /// </summary>
  public static ExtendStartEndTimeData GetMaster(int worldId) {
    return masterDataManager.Instance.MasterExtendStartEndTimeList.Find((ExtendStartEndTimeData x) => x.TableName == "world_m" && x.PrimaryKey == "world_id" && x.PrimaryId == worldId);
  }
  /// <summary>
  /// Requests start/end times for the listed world ids from the remote master. callback runs only
  /// on success; errors are ignored.
  /// </summary>
  public static UnityEngine.Coroutine LoadWorldStartEndTime(int[] lists, System.Action callback = null) {
    APIRemoteMaster_StartEndTime apiremoteMaster_StartEndTime = new APIRemoteMaster_StartEndTime();
    apiremoteMaster_StartEndTime.tableName = "world_m";
    apiremoteMaster_StartEndTime.primaryKey = "world_id";
    foreach (int worldId in lists) {
      apiremoteMaster_StartEndTime.AddPrimaryId(worldId);
    }
    return APIAgent.Instance.Access(apiremoteMaster_StartEndTime,     delegate(APIResponseBase res) {
      if (callback != null) {
        callback();
      }
    }, delegate(APIError x) {
    }, null, false, false, false, false, -1, -1, 0f, false);
  }
  /// <summary>
  /// Looks up server-supplied start/end data by primaryId without checking the table name. Returns
  /// null when that data is not loaded.
  /// </summary>
  public static StartEndTimeM GetMasterServer(int worldId) {
    if (masterDataManager.Instance.StartEndTimeM == null) {
      return null;
    }
    return masterDataManager.Instance.StartEndTimeM.masterData.Find((StartEndTimeM x) => x.primaryId == worldId);
  }
  /// <summary>
  /// Checks event types in a fixed order and returns the first one whose world's display window
  /// contains nowDateTime, or NONE. An unparsable string leaves DateTime.MinValue, so only a row
  /// whose start also fails to parse can match.
  /// </summary>
  public static EVENT_TYPE GetOpenEventType(string nowDateTime) {
    EVENT_TYPE[] eventTypes = new EVENT_TYPE[]
    {
      EVENT_TYPE.FULLMOON,
      EVENT_TYPE.METAL_RUSH,
      EVENT_TYPE.RUINS_MISSION,
      EVENT_TYPE.JOKER_HOUSE,
      EVENT_TYPE.MINE,
      EVENT_TYPE.MINE_BEFORE
    };
    System.DateTime nowTime;
    System.DateTime.TryParse(nowDateTime, out nowTime);
    for (int i = 0; i < eventTypes.Length; i++) {
      int worldIdForEvent = UISupporter.GetWorldIdForEvent(eventTypes[i]);
      ExtendStartEndTimeData master = UISupporter.GetMaster(worldIdForEvent);
      if (master != null) {
        if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, master.DisplayStartTime, master.DisplayEndTime, 0, false)) {
          return eventTypes[i];
        }
      }
    }
    return EVENT_TYPE.NONE;
  }
  /// <summary>
  /// Logs the type and the world id it resolves to, then returns that world's start/end row.
  /// </summary>
  public static ExtendStartEndTimeData GetEventStartEndTimeData(EVENT_TYPE type) {
    Debug.LogWarning("@@@@ type = " + type, false);
    int worldIdForEvent = UISupporter.GetWorldIdForEvent(type);
    Debug.LogWarning("@@@@ worldId = " + worldIdForEvent, false);
    return UISupporter.GetMaster(worldIdForEvent);
  }
  /// <summary>
  /// Matches on table name gacha_theme_m and the primary id only.
  /// </summary>
  public static ExtendStartEndTimeData GetEventStartEndTimeDataGachaTheme_m(int primary_id) {
    return masterDataManager.Instance.MasterExtendStartEndTimeList.Find((ExtendStartEndTimeData x) => x.TableName.CompareTo("gacha_theme_m") == 0 && x.PrimaryId == primary_id);
  }
  /// <summary>
  /// Only FULLMOON, METAL_RUSH, RUINS_MISSION and JOKER_HOUSE have names; every other type returns
  /// null.
  /// </summary>
  public static string GetEventName(EVENT_TYPE type) {
    if (type == EVENT_TYPE.FULLMOON) {
      return masterDataManager.Instance.MessageForKey("EVENT_NAME_FULLMOON");
    }
    if (type == EVENT_TYPE.METAL_RUSH) {
      return masterDataManager.Instance.MessageForKey("EVENT_NAME_METAL_RUSH");
    }
    if (type == EVENT_TYPE.RUINS_MISSION) {
      return masterDataManager.Instance.MessageForKey("EVENT_NAME_RUINS_MISSION");
    }
    return (type != EVENT_TYPE.JOKER_HOUSE) ? null : masterDataManager.Instance.MessageForKey("EVENT_NAME_JOKER_HOUSE");
  }
  /// <summary>
  /// A rare raid boss in progress counts as an open event before the dated events are checked.
  /// </summary>
  public static bool IsAnyEventOpen(string nowDateTime) {
    if (masterDataManager.Instance.UserRaidbossList != null && masterDataManager.Instance.UserRaidbossList.rareRaidbossProgressData != null) {
      return true;
    }
    return UISupporter.GetOpenEventType(nowDateTime) != EVENT_TYPE.NONE;
  }
  /// <summary>
  /// For the tapped banner, finds its local movie row through displayData1. Unless the opening was
  /// already played, it plays the qualifying movies and then opens the banner's target. Returns
  /// true only when playback started.
  /// </summary>
  public bool CheckPlayEventMovie() {
    if (masterDataManager.eventWork.TapBannerData == null) {
      return false;
    }
    if (RsSingleton<SaveDataManager>.Instance.GetAlreadyPlayOpeningFlag(masterDataManager.eventWork.TapBannerId)) {
      return false;
    }
    EventLocalMovieData target = masterDataManager.Instance.MasterEventLocalMovieList.Find((EventLocalMovieData x) => x.EventLocalMovieId == masterDataManager.eventWork.TapBannerData.displayData1);
    if (target == null) {
      return false;
    }
    System.Action callback = delegate() {
      this.ReqTransitionFromIdOrWebViewPathOrBrowser(masterDataManager.eventWork.TapBannerData, delegate(int _v) {
      });
    };
    // 256 is the play-point bit tested against each movie slot's point mask in GetEventMovieIdDic.
    return this.CheckGotoEventTop(target.EventLocalMovieId, 256, callback);
  }
  /// <summary>
  /// Returns false while the post-first-event sub-tutorial is pending. When movies qualify, the
  /// screen is blacked out instantly and playback of the dictionary's first movie starts, with
  /// _callback run after it.
  /// </summary>
  private bool CheckGotoEventTop(int _eventLocalMovieId, int _playpoint, System.Action _callback = null) {
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT)) {
      return false;
    }
    System.Collections.Generic.Dictionary<int, int> eventMovieIdDic = this.GetEventMovieIdDic(_eventLocalMovieId, _playpoint);
    LogHelper.Log("drararen_log @@@@@ CheckGotoEventTop dic.Count : " + eventMovieIdDic.Count);
    if (eventMovieIdDic.Count > 0) {
      RsGUIManager.CameraFadeBlackOut(0f, null, true);
      RsSingleton<UISupporter>.Instance.PlayOpAndEndCallback(eventMovieIdDic, _callback);
      return true;
    }
    return false;
  }
  /// <summary>
  /// Builds pairs of movie id and memory flag for the given local movie id. A slot (first opening,
  /// second opening or ending) takes part only if its point mask shares a bit with _playpoint; a
  /// mask of 3 with _playpoint 2 gives 3 &amp; 2 = 2, so it qualifies. Openings are chosen from
  /// display start to exec end, the ending from exec end to display end. Each chosen slot is marked
  /// played.
  /// </summary>
  private System.Collections.Generic.Dictionary<int, int> GetEventMovieIdDic(int _eventLocalMovieId, int _playpoint) {
    System.Collections.Generic.Dictionary<int, int> movieIdDic = new System.Collections.Generic.Dictionary<int, int>();
    System.DateTime nowTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
    LogHelper.Log("drararen_log @@@@@ _eventLocalMovieId : " + _eventLocalMovieId + " | _playpoint : " + _playpoint);
    foreach (EventLocalMovieData eventLocalMovieData in masterDataManager.Instance.MasterEventLocalMovieList) {
      if (_eventLocalMovieId == eventLocalMovieData.EventLocalMovieId) {
        int opId1st = 0;
        int opId2nd = 0;
        int edId = 0;
        bool hasPlayPoint = false;
        if (eventLocalMovieData.OpId1st != 0) {
          int op1stPoint = eventLocalMovieData.OpId1stPoint;
          if ((op1stPoint & _playpoint) != 0) {
            hasPlayPoint = true;
            opId1st = eventLocalMovieData.OpId1st;
          } else {
            opId1st = 0;
          }
        }
        if (eventLocalMovieData.OpId2nd != 0) {
          int op2ndPoint = eventLocalMovieData.OpId2ndPoint;
          if ((op2ndPoint & _playpoint) != 0) {
            hasPlayPoint = true;
            opId2nd = eventLocalMovieData.OpId2nd;
          } else {
            opId2nd = 0;
          }
        }
        if (eventLocalMovieData.EdId != 0) {
          int edIdPoint = eventLocalMovieData.EdIdPoint;
          if ((edIdPoint & _playpoint) != 0) {
            hasPlayPoint = true;
            edId = eventLocalMovieData.EdId;
          } else {
            edId = 0;
          }
        }
        if (hasPlayPoint) {
          if (opId1st != 0 || opId2nd != 0 || edId != 0) {
            // Cleared so CheckOpenEvent's result cannot mix with times left from the previous row.
            this.m_displayStartTime = string.Empty;
            this.m_execStartTime = string.Empty;
            this.m_execEndTime = string.Empty;
            this.m_displayEndTime = string.Empty;
            // CheckOpenEvent fills the four time fields from the first source that has this id.
            if (this.CheckOpenEvent(eventLocalMovieData.ExtendStartEndTimeId)) {
              if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, this.m_displayStartTime, this.m_execEndTime, 0, false)) {
                LogHelper.Log("drararen_log ::::: GetEventMovieIdList OP時間内");
                // Slot 1 is the first opening. The second opening is only considered when the
                // first was not added, and each slot is marked played as it is added.
                if (opId1st != 0 && eventLocalMovieData.OpId1st != 0 && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 1)) {
                  LogHelper.Log("drararen_log ::::: GetEventMovieIdList OP1 OK");
                  if (!movieIdDic.ContainsKey(eventLocalMovieData.OpId1st)) {
                    RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 1, true);
                    movieIdDic.Add(eventLocalMovieData.OpId1st, eventLocalMovieData.Op1stMemoryFlg);
                  }
                } else {
                  LogHelper.Log("drararen_log ::::: GetEventMovieIdList OP1 NG");
                  if (opId2nd != 0 && eventLocalMovieData.OpId2nd != 0 && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 2)) {
                    LogHelper.Log("drararen_log ::::: GetEventMovieIdList OP2 OK");
                    if (!movieIdDic.ContainsKey(eventLocalMovieData.OpId2nd)) {
                      RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 2, true);
                      movieIdDic.Add(eventLocalMovieData.OpId2nd, eventLocalMovieData.Op2ndMemoryFlg);
                    }
                  }
                }
              } else if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, this.m_execEndTime, this.m_displayEndTime, 0, false)) {
                // Certain ending ids also set a save-data flag besides the played mark; the flag
                // is set before the id is added.
                if (edId != 0 && eventLocalMovieData.EdId != 0 && !movieIdDic.ContainsKey(eventLocalMovieData.EdId) && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 3)) {
                  RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 3, true);
                  if (eventLocalMovieData.EdId == 40002) {
                    RsSingleton<SaveDataManager>.Instance.localSaveData.isFullMoonEnd = true;
                  } else if (eventLocalMovieData.EdId == 60002) {
                    RsSingleton<SaveDataManager>.Instance.localSaveData.isErrandRodoriEnd = true;
                  } else if (eventLocalMovieData.EdId == 90002) {
                    RsSingleton<SaveDataManager>.Instance.localSaveData.isMetalRash = true;
                  }
                  movieIdDic.Add(eventLocalMovieData.EdId, eventLocalMovieData.EdMemoryFlg);
                }
              }
            }
          }
        }
      }
    }
    return movieIdDic;
  }
  /// <summary>
  /// Only the first world of the list is compared. On a match, its four time strings are copied
  /// into the shared fields.
  /// </summary>
  private bool CheckOpenEventRemote(int _extendStartEndTimeId, uWorldQuestList worldQuestList) {
    if (worldQuestList != null && worldQuestList.worldList != null && worldQuestList.worldList.Count > 0 && worldQuestList.worldList[0].extendStartEndTimeId == _extendStartEndTimeId) {
      this.m_displayStartTime = worldQuestList.worldList[0].displayStartTime;
      this.m_execStartTime = worldQuestList.worldList[0].execStartTime;
      this.m_execEndTime = worldQuestList.worldList[0].execEndTime;
      this.m_displayEndTime = worldQuestList.worldList[0].displayEndTime;
      return true;
    }
    return false;
  }
  /// <summary>
  /// Sources are tried in order: the full moon, mine-before, ErrandRodoriQuest and joker quest
  /// lists, then the start/end master table. The first match supplies the times. Returns false when
  /// none has the id.
  /// </summary>
  private bool CheckOpenEvent(int _extendStartEndTimeId) {
    if (this.CheckOpenEventRemote(_extendStartEndTimeId, masterDataManager.Instance.FullMoonQuestList)) {
      return true;
    }
    if (this.CheckOpenEventRemote(_extendStartEndTimeId, masterDataManager.Instance.MineBeforeQuestList)) {
      return true;
    }
    if (this.CheckOpenEventRemote(_extendStartEndTimeId, masterDataManager.Instance.ErrandRodoriQuest)) {
      return true;
    }
    if (this.CheckOpenEventRemote(_extendStartEndTimeId, masterDataManager.Instance.JokerQuestList)) {
      return true;
    }
    ExtendStartEndTimeData extendStartEndTimeData = masterDataManager.Instance.MasterExtendStartEndTimeList.Find((ExtendStartEndTimeData x) => x.ExtendStartEndTimeId == _extendStartEndTimeId);
    if (extendStartEndTimeData == null) {
      return false;
    }
    this.m_displayStartTime = extendStartEndTimeData.DisplayStartTime;
    this.m_execStartTime = extendStartEndTimeData.ExecStartTime;
    this.m_execEndTime = extendStartEndTimeData.ExecEndTime;
    this.m_displayEndTime = extendStartEndTimeData.DisplayEndTime;
    return true;
  }
  /// <summary>
  /// True when the dictionary holds the ending id of the movie row whose ExtendStartEndTimeId is
  /// 201; false when that row is missing.
  /// </summary>
  private bool IsExistRareRaidbossEnding(System.Collections.Generic.Dictionary<int, int> _dic) {
    EventLocalMovieData eventLocalMovieData = masterDataManager.Instance.MasterEventLocalMovieList.Find((EventLocalMovieData x) => x.ExtendStartEndTimeId == 201);
    if (eventLocalMovieData == null) {
      return false;
    }
    int endId = eventLocalMovieData.EdId;
    bool result = false;
    foreach (System.Collections.Generic.KeyValuePair<int, int> keyValuePair in _dic) {
      if (keyValuePair.Key == endId) {
        result = true;
        break;
      }
    }
    return result;
  }
  /// <summary>
  /// Scans every local movie row with a positive start/end id and collects qualifying ids in master
  /// order. It uses the same point-mask and time-window tests as GetEventMovieIdDic but reads times
  /// only from the master table. It can add both openings of one row and skips ids already listed.
  /// Each added slot is marked played. With _edCheck, an added ending sets IsRareRaidEd, which
  /// PlayOpFromHome reads.
  /// </summary>
  public System.Collections.Generic.List<int> GetEventMovieIdList(int _playPos, bool _edCheck = false) {
    System.Collections.Generic.List<int> movieIdList = new System.Collections.Generic.List<int>();
    System.DateTime nowTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
    // Reset first so the flag only reflects endings found by this scan.
    masterDataManager.eventWork.IsRareRaidEd = false;
    LogHelper.Log("drararen_log ::::: GetEventMovieIdList 000 - _playPos : " + _playPos);
    foreach (EventLocalMovieData eventLocalMovieData in masterDataManager.Instance.MasterEventLocalMovieList) {
      int _extendMasterId = eventLocalMovieData.ExtendStartEndTimeId;
      if (_extendMasterId > 0) {
        LogHelper.Log("drararen_log ::::: GetEventMovieIdList - extendMasterId : " + _extendMasterId);
        int opId1st = 0;
        int opId2nd = 0;
        int edId = 0;
        bool hasPlayPoint = false;
        if (eventLocalMovieData.OpId1st != 0) {
          int op1stPoint = eventLocalMovieData.OpId1stPoint;
          if ((op1stPoint & _playPos) != 0) {
            hasPlayPoint = true;
            opId1st = eventLocalMovieData.OpId1st;
          } else {
            opId1st = 0;
          }
        }
        if (eventLocalMovieData.OpId2nd != 0) {
          int op2ndPoint = eventLocalMovieData.OpId2ndPoint;
          if ((op2ndPoint & _playPos) != 0) {
            hasPlayPoint = true;
            opId2nd = eventLocalMovieData.OpId2nd;
          } else {
            opId2nd = 0;
          }
        }
        if (eventLocalMovieData.EdId != 0) {
          int edIdPoint = eventLocalMovieData.EdIdPoint;
          if ((edIdPoint & _playPos) != 0) {
            hasPlayPoint = true;
            edId = eventLocalMovieData.EdId;
          } else {
            edId = 0;
          }
        }
        if (hasPlayPoint) {
          if (opId1st != 0 || opId2nd != 0 || edId != 0) {
            ExtendStartEndTimeData extendStartEndTimeData = masterDataManager.Instance.MasterExtendStartEndTimeList.Find((ExtendStartEndTimeData x) => x.ExtendStartEndTimeId == _extendMasterId);
            if (extendStartEndTimeData != null) {
              LogHelper.Log("drararen_log ::::: GetEventMovieIdList 再生対象あるかも : " + _extendMasterId);
              LogHelper.Log("drararen_log ::::: GetEventMovieIdList - DisplayStartTime : " + extendStartEndTimeData.DisplayStartTime);
              LogHelper.Log("drararen_log ::::: GetEventMovieIdList - ExecStartTime : " + extendStartEndTimeData.ExecStartTime);
              LogHelper.Log("drararen_log ::::: GetEventMovieIdList - ExecEndTime : " + extendStartEndTimeData.ExecEndTime);
              LogHelper.Log("drararen_log ::::: GetEventMovieIdList - DisplayEndTime : " + extendStartEndTimeData.DisplayEndTime);
              if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, extendStartEndTimeData.DisplayStartTime, extendStartEndTimeData.ExecEndTime, 0, false)) {
                LogHelper.Log("drararen_log ::::: GetEventMovieIdList OP時間内");
                if (opId1st != 0 && eventLocalMovieData.OpId1st != 0 && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 1) && !movieIdList.Contains(eventLocalMovieData.OpId1st)) {
                  RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 1, true);
                  movieIdList.Add(eventLocalMovieData.OpId1st);
                }
                if (opId2nd != 0 && eventLocalMovieData.OpId2nd != 0 && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 2) && !movieIdList.Contains(eventLocalMovieData.OpId2nd)) {
                  RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 2, true);
                  movieIdList.Add(eventLocalMovieData.OpId2nd);
                }
              } else if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, extendStartEndTimeData.ExecEndTime, extendStartEndTimeData.DisplayEndTime, 0, false)) {
                LogHelper.Log("drararen_log ::::: GetEventMovieIdList ED時間内");
                if (edId != 0 && eventLocalMovieData.EdId != 0 && !RsSingleton<SaveDataManager>.Instance.GetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 3) && !movieIdList.Contains(eventLocalMovieData.EdId)) {
                  RsSingleton<SaveDataManager>.Instance.SetNewEventMovieFlag(eventLocalMovieData.EventLocalMovieId, 3, true);
                  movieIdList.Add(eventLocalMovieData.EdId);
                  if (_edCheck) {
                    masterDataManager.eventWork.IsRareRaidEd = true;
                  }
                }
              }
            }
          }
        }
      }
    }
    return movieIdList;
  }
  /// <summary>
  /// Unless the sub-tutorial is pending, plays event movies from home for _playPos. The played
  /// marks are saved first, the login-bonus screen is the next screen, and the method returns true
  /// when playback started.
  /// </summary>
  public bool CheckRareRaidEventOp(int _playPos) {
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT)) {
      return false;
    }
    System.Collections.Generic.List<int> eventMovieIdList = this.GetEventMovieIdList(_playPos, true);
    if (eventMovieIdList.Count > 0) {
      RsGUIManager.CameraFadeBlackOut(0f, null, true);
      RsSingleton<SaveDataManager>.Instance.Save();
      string nextScreenName = "UIScreenLoginBonus";
      RsSingleton<UISupporter>.Instance.PlayOpFromHome(eventMovieIdList, nextScreenName);
      return true;
    }
    return false;
  }
  /// <summary>
  /// The default fade lasts 0.3 s, the same as UI_FADE_NEED_TIME.
  /// </summary>
  public static void FadeBlackOut(float fadeTime = 0.3f, System.Action callback = null) {
    RsGUIManager.CameraFadeBlackOut(fadeTime, callback, false);
  }
  public static void FadeBlackIn(float fadeTime = 0.3f, System.Action callback = null) {
    RsGUIManager.CameraFadeBlackIn(fadeTime, callback, false);
  }
  /// <summary>
  /// Estimates the label width as 18 per digit of mana plus 12 for every other character of the
  /// label text. Example: mana 1234 in a 9-character text gives 4*18 + 5*12 = 132.
  /// </summary>
  public static float GetFontManaWidth(UILabel labelMana, int mana) {
    int length = mana.ToString().Length;
    return (float)(length * 18 + (labelMana.text.Length - length) * 12);
  }
  /// <summary>
  /// Loads ball textures 2 to 5 into cacheList[0] to cacheList[3], then copies them to the front
  /// and back textures following the master row's lists; a value v selects cacheList[v - 2].
  /// Copying stops at the shorter of each texture list and its master list. Nothing happens when no
  /// row matches the scene and theme.
  /// </summary>
  public System.Collections.IEnumerator SetupGachaBall(int sceneId, int themeId, System.Collections.Generic.List<UITexture> cacheList, System.Collections.Generic.List<UITexture> frontTextureList, System.Collections.Generic.List<UITexture> backTextureList) {
    GachaLocalBallData master = masterDataManager.Instance.MasterGachaLocalBallDataList.Find((GachaLocalBallData x) => x.GachaSceneId == sceneId && x.GachaThemeId == themeId);
    if (master == null) {
      yield break;
    }
    // cacheList needs at least four entries, and every front and back value must lie between 2 and
    // 5.
    for (int i = 2; i <= 5; i++) {
      yield return RsSingleton<RsAssetManager>.Instance.LoadGachaBallAsync(i, delegate(UnityEngine.Texture x) {
        cacheList[i - 2].mainTexture = x;
      });
    }
    List<int> frontList = master.GetFrontList();
    for (int j = 0; j < frontTextureList.Count; j++) {
      if (j >= frontList.Count) {
        break;
      }
      frontTextureList[j].mainTexture = cacheList[frontList[j] - 2].mainTexture;
    }
    List<int> backList = master.GetBackList();
    for (int k = 0; k < backTextureList.Count; k++) {
      if (k >= backList.Count) {
        break;
      }
      backTextureList[k].mainTexture = cacheList[backList[k] - 2].mainTexture;
    }
    yield break;
  }
  /// <summary>
  /// True only for cards of rarity STAR1 to STAR3; every other category returns false.
  /// </summary>
  public static bool IsEnableAutoDivide(masterDataManager.eAssetCategory assetCategoryId, int assetValue) {
    switch (assetCategoryId) {
      case masterDataManager.eAssetCategory.CARD: {
        CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
        switch (cardData.Rare) {
          case CardData.eCardRare.STAR1:
          case CardData.eCardRare.STAR2:
          case CardData.eCardRare.STAR3:
            return true;
        }
        break;
      }
    }
    return false;
  }
  /// <summary>
  /// Picks the auto or manual switch by the battle's current attack mode.
  /// </summary>
  public static bool IsAutoCardSelect() {
    bool isAutoAttackMode = RsSingleton<BattleManager>.Instance.IsAutoAttackMode;
    return (!isAutoAttackMode) ? isAutoCardSelectManual : isAutoCardSelectAuto;
  }
  /// <summary>
  /// Reads the user's auto-divide option for the card's rarity (STAR1 to STAR3), or the item option
  /// for DIVIDE-category items. Anything else returns false.
  /// </summary>
  public static bool IsConfigAutoDivide(masterDataManager.eAssetCategory assetCategoryId, int assetValue) {
    switch (assetCategoryId) {
      case masterDataManager.eAssetCategory.CARD: {
        CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
        switch (cardData.Rare) {
          case CardData.eCardRare.STAR1:
            return masterDataManager.Instance.UserLogin.optionList.autoDivide1 > 0;
          case CardData.eCardRare.STAR2:
            return masterDataManager.Instance.UserLogin.optionList.autoDivide2 > 0;
          case CardData.eCardRare.STAR3:
            return masterDataManager.Instance.UserLogin.optionList.autoDivide3 > 0;
          default:
            return false;
        }
      }
      case masterDataManager.eAssetCategory.ITEM: {
        ItemData itemData = masterDataManager.Instance.GetItemData(assetValue);
        ItemData.eItemCategory itemCategory = itemData.ItemCategory;
        if (itemCategory == ItemData.eItemCategory.DIVIDE) {
          return masterDataManager.Instance.UserLogin.optionList.autoItemDivide > 0;
        }
        break;
      }
    }
    return false;
  }
  /// <summary>
  /// True for cards whose series is one of three fixed ids; non-card assets return false.
  /// </summary>
  public static bool IsAtom(masterDataManager.eAssetCategory assetCategoryId, int assetValue) {
    if (assetCategoryId != masterDataManager.eAssetCategory.CARD) {
      return false;
    }
    CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
    return cardData.CardSeriesId == 391 || cardData.CardSeriesId == 392 || cardData.CardSeriesId == 393;
  }
  public static bool IsLimitMana(int mana) {
    return mana > UISupporter.MANA_MAX;
  }
  public static string GetManaString(int mana) {
    return NumberDisp.Instance.ConvNum(mana, 7, true, false);
  }
  /// <summary>
  /// The default of 35 equals SCROLL_SPEED_SLOW's value, so an unlisted speed behaves like SLOW.
  /// </summary>
  public static void SetScrollSpeed(UIScrollView scroll, SCROLL_SPEED speed) {
    float momentumAmount = 35.0f;
    switch (speed) {
      case SCROLL_SPEED.SLOW:
        momentumAmount = UISupporter.SCROLL_SPEED_SLOW;
        break;
      case SCROLL_SPEED.NORMAL:
        momentumAmount = UISupporter.SCROLL_SPEED_NORMAL;
        break;
      case SCROLL_SPEED.FAST:
        momentumAmount = UISupporter.SCROLL_SPEED_FAST;
        break;
    }
    scroll.momentumAmount = momentumAmount;
  }
  /// <summary>
  /// Raises momentum to at least the normal value and never lowers a faster setting.
  /// </summary>
  public static void AdjustScrollSpeedNormal(UIScrollView scroll) {
    if (scroll.momentumAmount < UISupporter.SCROLL_SPEED_NORMAL) {
      scroll.momentumAmount = UISupporter.SCROLL_SPEED_NORMAL;
    }
  }
  /// <summary>
  /// Restarts the delay. A pending timer is stopped before the new one starts, so only the latest
  /// call can show the dialog.
  /// </summary>
  public void StartMonitoringConnect() {
    if (connectCoroutine != null) {
      RsUtil.StopCoroutineSafe(this, connectCoroutine);
    }
    connectCoroutine = RsUtil.StartCoroutineSafe(this, MonitoringConnect());
  }
  /// <summary>
  /// Shows the loading dialog after MONITORING_CONNECT_TIME; clearing connectCoroutine here marks
  /// the timer as done.
  /// </summary>
  private System.Collections.IEnumerator MonitoringConnect() {
    yield return new UnityEngine.WaitForSeconds(MONITORING_CONNECT_TIME);
    UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f);
    connectCoroutine = null;
    isShowDialog = true;
    yield break;
  }
  /// <summary>
  /// Stops a pending timer, and hides the dialog only if the timer already showed it.
  /// </summary>
  public void FinishMonitoringConnect() {
    if (connectCoroutine != null) {
      RsUtil.StopCoroutineSafe(this, connectCoroutine);
    }
    if (isShowDialog) {
      UIDialogLoadingConnect.HideDialog(true, false);
      isShowDialog = false;
    }
  }
  /// <summary>
  /// int.MaxValue stands for an unlimited cost and is shown as the infinity sign.
  /// </summary>
  public static string GetCostString(int cost) {
    return (cost >= int.MaxValue) ? "∞" : cost.ToString();
  }
  public static bool IsCostMax(int cost) {
    return cost >= int.MaxValue;
  }
  public static void ReqJobTree() {
    UIDialogWebView.ShowDialog("ジョブツリー", "simpleView/Index?page=JobTreeNormal&isNormalJob=1&isExternalWeb=1", UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE, false);
  }
  /// <summary>
  /// True when a normal login bonus with at least one reward exists.
  /// </summary>
  public static bool IsExistLoginNormal() {
    uUserLoginBonus loginbonus = masterDataManager.Instance.Loginbonus;
    if (loginbonus != null && loginbonus.loginBonus != null) {
      uLoginBonusData normal = loginbonus.loginBonus.normal;
      if (normal != null && normal.rewardList != null && normal.rewardList.Count > 0) {
        return true;
      }
    }
    return false;
  }
  /// <summary>
  /// True when at least one special login bonus exists.
  /// </summary>
  public static bool IsExistLoginSpecial() {
    uUserLoginBonus loginbonus = masterDataManager.Instance.Loginbonus;
    if (loginbonus != null && loginbonus.loginBonus != null) {
      System.Collections.Generic.List<uLoginBonusData> special = loginbonus.loginBonus.special;
      if (special != null && special.Count > 0) {
        return true;
      }
    }
    return false;
  }
  /// <summary>
  /// Converts Unix seconds to local time; for example, 86400 gives one day after the epoch,
  /// expressed in local time.
  /// </summary>
  public static System.DateTime GetDateTime(long unixTime) {
    return UISupporter.UNIX_EPOCH.AddSeconds(unixTime).ToLocalTime();
  }
  /// <summary>
  /// Parses both strings with DateTime.Parse, which throws on bad input, and formats the range.
  /// </summary>
  public static string FormatTimeFromTo(string startTime, string endTime) {
    System.DateTime sdt = System.DateTime.Parse(startTime);
    System.DateTime edt = System.DateTime.Parse(endTime);
    return UISupporter.FormatTimeFromToDateTime(sdt, edt);
  }
  /// <summary>
  /// When both dates share a year, the end date omits it; otherwise both dates include the year.
  /// </summary>
  public static string FormatTimeFromToDateTime(System.DateTime sdt, System.DateTime edt) {
    string result = null;
    if (sdt.Year == edt.Year) {
      result = UISupporter.GetDateString(sdt) + " 〜 " + UISupporter.GetDateStringNoYear(edt);
    } else {
      result = UISupporter.GetDateString(sdt) + " 〜 " + UISupporter.GetDateString(edt);
    }
    return result;
  }
  /// <summary>
  /// Sends a user-monitor request for id and runs callback on success; errors are ignored.
  /// </summary>
  public static void AccessMonitor(int id, System.Action callback) {
    APIRequestSystemUserMonitor apirequestSystemUserMonitor = new APIRequestSystemUserMonitor();
    apirequestSystemUserMonitor.monitorId = id;
    APIAgent.Instance.AccessHiddenForever(apirequestSystemUserMonitor,     delegate(uUserMonitor res) {
      if (callback != null) {
        callback();
      }
    }, delegate(APIError e) {
    });
  }
  /// <summary>
  /// Opens the shop dialog and raises each of its panels by UITalkMain.ADD_DEPTH. callback runs
  /// from the dialog's result callback, whatever the result.
  /// </summary>
  public static void OnClick_ToShop(System.Action callback) {
    UIDialogShop shop = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false,     delegate(int x) {
      if (callback != null) {
        callback();
      }
    }, null);
    foreach (UIPanel uipanel in shop.GetComponentsInChildren<UIPanel>()) {
      uipanel.depth += UITalkMain.ADD_DEPTH;
    }
  }
  /// <summary>
  /// Reads the Avalon War gacha theme id from the unity-constant API and opens that gacha when the
  /// id is above 0. int.Parse throws if the stored value is not a number.
  /// </summary>
  public static void OnClick_ToAvalonWarGachaTop() {
    System.Collections.Generic.List<APIRequestBase> requestList = new System.Collections.Generic.List<APIRequestBase>();
    APIRequestDatabaseUnityConst apirequestDatabaseUnityConst = new APIRequestDatabaseUnityConst();
    apirequestDatabaseUnityConst.unityKey = "gachaAvalonWarThemeId";
    requestList.Add(apirequestDatabaseUnityConst);
    APIAgent.Instance.Access(requestList, delegate(uDataBaseUnityConst res) {
      int themeId = 0;
      uDataBaseUnityConstData gachaAvalonWarThemeId = res.gachaAvalonWarThemeId;
      if (gachaAvalonWarThemeId != null) {
        themeId = int.Parse(gachaAvalonWarThemeId.unityValue);
      }
      if (0 < themeId) {
        UISupporter.GoToAvalonWarGachaTop(themeId);
      }
    }, delegate(APIError e) {
    }, false, false, false, false, -1, -1, 0f, false);
  }
  /// <summary>
  /// Requests the theme list for gachaThemeId together with server time. When the theme is listed
  /// and open, it opens the screen named by DisplayData3; when listed but closed, it shows a
  /// timeout validation message. isFirst is true only when a saved entry with an older version
  /// exists, and the newer version is then saved.
  /// </summary>
  private static void GoToAvalonWarGachaTop(int gachaThemeId) {
    System.Collections.Generic.List<APIRequestBase> requestList = new System.Collections.Generic.List<APIRequestBase>();
    UIScreenGachaTop.RequestGachaThemeList(requestList, gachaThemeId);
    requestList.Add(new APIRequestSystemGetTime());
    APIAgent.Instance.Access(requestList, delegate(APIResponseGacha res) {
      APIResponseGachaTheme apiresponseGachaTheme = res.themeList.Find((APIResponseGachaTheme x) => x.gachaThemeId == gachaThemeId);
      if (apiresponseGachaTheme != null) {
        if (UIScreenGachaTop.IsGachaOpen(apiresponseGachaTheme)) {
          GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData(gachaThemeId);
          GuiScreenData info = masterDataManager.Instance.MasterGuiScreenList.Find((GuiScreenData x) => x.screenid == gachaThemeData.DisplayData3);
          bool isNew = false;
          short bannerIndex = RsSingleton<SaveDataManager>.Instance.SearchGachaBannerList(gachaThemeId, false);
          if (bannerIndex >= 0) {
            int version = gachaThemeData.Version;
            if (RsSingleton<SaveDataManager>.Instance.localSaveData.gachaBannerVer[(int)bannerIndex] < version) {
              RsSingleton<SaveDataManager>.Instance.GachaBannerListAdd(gachaThemeId, version);
              RsSingleton<SaveDataManager>.Instance.Save();
              isNew = true;
            }
          }
          System.Action<UIScreenGachaBase> action = delegate(UIScreenGachaBase screen) {
            screen.gachaTheme = apiresponseGachaTheme;
            screen.categorySubId = gachaThemeData.DisplayData4;
            screen.isFirst = isNew;
          };
          RsGUIManager.ReqScreen(info.screenname, true, false, false, action);
        } else {
          UISupporter.ReqValidateMsg("GACHABANNER_EXEC_TIMEOUT", null, null, string.Empty);
        }
      }
    }, delegate(APIError e) {
    }, false, false, false, false, -1, -1, 0f, false);
  }
  /// <summary>
  /// Decides what plays on arriving home, in priority order. A pending notification 40 plays the
  /// ending movie for raid boss 1. Otherwise, unless the sub-tutorial is pending, qualifying event
  /// movies play before the login-bonus screen. Otherwise the first uncleared raid boss whose
  /// ending is due plays it. The ending paths call ReqScreenMyPage when the movie finishes.
  /// </summary>
  public static bool CheckGotoTerminal(int _playPos) {
    if (masterDataManager.Instance.UserNotificationList != null && masterDataManager.Instance.UserNotificationList.notificationList.Count > 0) {
      uUserNotificationListData uuserNotificationListData = masterDataManager.Instance.UserNotificationList.notificationList.Find((uUserNotificationListData x) => x.notificationId == 40);
      if (uuserNotificationListData != null && uuserNotificationListData.count > 0) {
        masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
        masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = 1;
        masterDataManager.Instance.isGotoMyPage = true;
        System.Action<UIScreenSubdueMissionMovie> action = delegate(UIScreenSubdueMissionMovie screen) {
          screen.SetFinishCallback(delegate() {
            UISupporter.ReqScreenMyPage(null);
          });
        };
        RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie", true, false, false, action);
        return true;
      }
    }
    if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AFTER_SAKURA_FIRST_EVENT)) {
      return false;
    }
    System.Collections.Generic.List<int> eventMovieIdList = RsSingleton<UISupporter>.Instance.GetEventMovieIdList(_playPos, true);
    if (eventMovieIdList.Count > 0) {
      RsGUIManager.CameraFadeBlackOut(0f, null, true);
      RsGUIManager.RemoveScreen<UIScreenMyPage>(false, true);
      RsSingleton<SaveDataManager>.Instance.Save();
      string nextScreenName = "UIScreenLoginBonus";
      RsSingleton<UISupporter>.Instance.PlayOpFromHome(eventMovieIdList, nextScreenName);
      return true;
    }
    System.Collections.Generic.List<int> notClearRaidbossIdList = UISupporter.GetNotClearRaidbossIdList();
    List<uRaidbossProgressData> raidbossProgressData = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData;
    int endingRaidbossId = -1;
    foreach (int raidbossId in notClearRaidbossIdList) {
      if (UISupporter.IsBootSubdueEd(raidbossId)) {
        endingRaidbossId = raidbossId;
        break;
      }
    }
    if (endingRaidbossId != -1) {
      masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
      masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = endingRaidbossId;
      // Only raid boss 1 sets isGotoMyPage.
      masterDataManager.Instance.isGotoMyPage = (endingRaidbossId == 1);
      System.Action<UIScreenSubdueMissionMovie> action2 = delegate(UIScreenSubdueMissionMovie screen) {
        screen.SetFinishCallback(delegate() {
          UISupporter.ReqScreenMyPage(null);
        });
      };
      RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie", true, false, false, action2);
      return true;
    }
    return false;
  }
  /// <summary>
  /// Looks up an area's clear reward in world_area_m by area id.
  /// </summary>
  public static ExtendRewardData GetWorldAreaClearReward(int areaId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "world_area_m" && x.PrimaryKey == "world_area_id" && x.PrimaryId == areaId);
  }
  /// <summary>
  /// Stage rewards use the same lookup as quest rewards.
  /// </summary>
  public static ExtendRewardData GetWorldStageClearReward(int questId) {
    return UISupporter.GetWorldQuestClearReward(questId);
  }
  public static ExtendRewardData GetWorldQuestClearReward(int questId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "world_quest_m" && x.PrimaryKey == "world_quest_id" && x.PrimaryId == questId);
  }
  /// <summary>
  /// Collects the quest's DECK_COST rewards and returns them only if at least one has a positive
  /// AssetNum; otherwise it returns null. The loop stops at the first positive amount, so cost
  /// holds just that amount.
  /// </summary>
  public static System.Collections.Generic.List<ExtendRewardData> GetWorldQuestCostRewardList(int questId) {
    System.Collections.Generic.List<ExtendRewardData> costRewards = masterDataManager.Instance.MasterExtendRewardList.FindAll((ExtendRewardData x) => x.TableName == "world_quest_m" && x.PrimaryKey == "world_quest_id" && x.PrimaryId == questId && x.AssetCategoryId == masterDataManager.eAssetCategory.DECK_COST);
    if (costRewards == null) {
      return null;
    }
    int cost = 0;
    foreach (ExtendRewardData extendRewardData in costRewards) {
      if (extendRewardData.AssetNum > 0) {
        cost += extendRewardData.AssetNum;
        break;
      }
    }
    return (cost <= 0) ? null : costRewards;
  }
  public static ExtendRewardData GetExtendRewardData(int extendRewardId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.ExtendRewardId == extendRewardId);
  }
  public static ExtendRewardData GetExtendRewardGachaData(int extendRewardId) {
    return masterDataManager.Instance.MasterExtendRewardGachaList.Find((ExtendRewardData x) => x.ExtendRewardId == extendRewardId);
  }
  /// <summary>
  /// Finds the extend reward whose primary id is the boss's last reward id under
  /// raidboss_reward_id; the last reward row must exist.
  /// </summary>
  public static ExtendRewardData GetRaidbossLastReward(int raidbossId) {
    RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
    Debug.Log("raid_boss id" + raidbossId);
    RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
    int result_rewardId = raidbossLastReward.RaidbossRewardId;
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.PrimaryId == result_rewardId && x.PrimaryKey == "raidboss_reward_id");
  }
  public static ExtendRewardData GetRaidbossReward(int rewardId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.PrimaryId == rewardId && x.PrimaryKey == "raidboss_reward_id");
  }
  public static ExtendRewardData GetJokerGrandReward(int world_id) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "world_m" && x.PrimaryKey == "world_id" && x.PrimaryId == world_id);
  }
  public static ExtendRewardData GetMineDailyReward(int rewardId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "_mine_quest_m" && x.PrimaryKey == "_mine_quest_id" && x.PrimaryId == rewardId);
  }
  /// <summary>
  /// Unlike the daily lookup, this matches ExtendRewardId rather than PrimaryId.
  /// </summary>
  public static ExtendRewardData GetMineQuestReward(int extendRewardId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "mine_lottery_m" && x.PrimaryKey == "mine_lottery_id" && x.ExtendRewardId == extendRewardId);
  }
  private static ExtendRewardData GetMineQuestMiddleReasutReward(int extendRewardId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "world_event_m" && x.PrimaryKey == "world_event_id" && x.ExtendRewardId == extendRewardId);
  }
  public static ExtendRewardData GetFirstTimeActionReward(int actionId) {
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.TableName == "first_time_action_type_m" && x.PrimaryKey == "first_time_action_type_id" && x.PrimaryId == actionId);
  }
  /// <summary>
  /// Converts each id through the mine lottery table, falling back to the world event table.
  /// Rewards with the same category and value are merged by summing AssetNum. Example: item 5 x2,
  /// item 5 x3 and card 7 x1 give item 5 x5 and card 7 x1. Unknown ids, and conversions that return
  /// null, are skipped.
  /// </summary>
  public static System.Collections.Generic.List<uRewardListData> GetMineRewardList(System.Collections.Generic.List<int> rewardIds) {
    System.Collections.Generic.List<uRewardListData> rewards = new System.Collections.Generic.List<uRewardListData>();
    using (System.Collections.Generic.List<int>.Enumerator enumerator = rewardIds.GetEnumerator()) {
      while (enumerator.MoveNext()) {
        int rewardId = enumerator.Current;
        ExtendRewardData extendRewardData = UISupporter.GetMineQuestReward(rewardId);
        if (extendRewardData == null) {
          extendRewardData = UISupporter.GetMineQuestMiddleReasutReward(rewardId);
          if (extendRewardData == null) {
            continue;
          }
        }
        uRewardListData reward = extendRewardData.ConvartRewardData();
        if (reward == null) {
          continue;
        }
        uRewardListData uRewardListData = rewards.Find((uRewardListData x) => x.AssetCategoryId == reward.AssetCategoryId && x.AssetValue == reward.AssetValue);
        if (uRewardListData == null) {
          // Adds a new object, so later sums change only this entry and not the converted reward.
          uRewardListData newReward = new uRewardListData();
          newReward.AssetCategoryId = reward.AssetCategoryId;
          newReward.AssetNum = reward.AssetNum;
          newReward.AssetValue = reward.AssetValue;
          rewards.Add(newReward);
        } else {
          uRewardListData.AssetNum += reward.AssetNum;
        }
      }
    }
    return rewards;
  }
  public static ExtendRewardData GetAvatarExtendRewardData(int extendRewardId) {
    return masterDataManager.Instance.MasterExtendRewardGachaList.Find((ExtendRewardData x) => x.TableName == "extend_reward_m" && x.PrimaryKey == "extend_reward_id" && x.PrimaryId == extendRewardId);
  }
  /// <summary>
  /// Returns full moon extra rewards with ExtendRewardId at or above _firstRewardId whose item
  /// value is 13 to 16.
  /// </summary>
  public static System.Collections.Generic.List<ExtendRewardData> GetFullMoonExtraRewardList(int _firstRewardId) {
    System.Collections.Generic.List<ExtendRewardData> extraRewards = masterDataManager.Instance.MasterExtendRewardList.FindAll((ExtendRewardData x) => x.TableName == "_fmoon_extra_reward_m" && x.PrimaryKey == "_fmoon_extra_reward_id" && x.ExtendRewardId >= _firstRewardId && x.AssetCategoryId == masterDataManager.eAssetCategory.ITEM && (x.AssetValue == 13 || x.AssetValue == 14 || x.AssetValue == 15 || x.AssetValue == 16));
    if (extraRewards == null) {
      return null;
    }
    return extraRewards;
  }
  /// <summary>
  /// Sets the text of every toggle state, and of a UILabel on the same object if there is one.
  /// </summary>
  public static void SetToggleLabel(UICompositeToggle toggle, string str) {
    foreach (UICompositeToggle.ToggleData toggleData in toggle.toggleList) {
      toggleData.labelText = str;
    }
    UILabel label = toggle.GetComponent<UILabel>();
    if (label != null) {
      label.text = str;
    }
  }
  public uShopListData BlackMarketItem {
    get {
      return this._blackMarketItem;
    }
    set {
      this._blackMarketItem = value;
    }
  }
  /// <summary>
  /// Reads productList from the stored shop data, so BlackMarketItem must be set first; the other
  /// ProductList getters below work the same way.
  /// </summary>
  public System.Collections.Generic.List<uShopListProductList> BlackMarketItemProductList {
    get {
      return this._blackMarketItem.productList;
    }
  }
  public uShopListData BlackMarketSet {
    get {
      return this._blackMarketSet;
    }
    set {
      this._blackMarketSet = value;
    }
  }
  public System.Collections.Generic.List<uShopListProductList> BlackMarketSetProductList {
    get {
      return this._blackMarketSet.productList;
    }
  }
  public uShopListData BlackMarketTicket {
    get {
      return this._blackMarketTicket;
    }
    set {
      this._blackMarketTicket = value;
    }
  }
  public System.Collections.Generic.List<uShopListProductList> BlackMarketTicketProductList {
    get {
      return this._blackMarketTicket.productList;
    }
  }
  public uShopListData JobAvatarTicket {
    get {
      return this._jobAvatarTicket;
    }
    set {
      this._jobAvatarTicket = value;
    }
  }
  public uShopListData RaibowOrbSR {
    get {
      return this._raibowOrbSR;
    }
    set {
      this._raibowOrbSR = value;
    }
  }
  public System.Collections.Generic.List<uShopListProductList> RaibowOrbSRProductList {
    get {
      return this._raibowOrbSR.productList;
    }
  }
  public uShopListData RaibowOrbSSR {
    get {
      return this._raibowOrbSSR;
    }
    set {
      this._raibowOrbSSR = value;
    }
  }
  public System.Collections.Generic.List<uShopListProductList> RaibowOrbSSRProductList {
    get {
      return this._raibowOrbSSR.productList;
    }
  }
  public System.Collections.Generic.List<uShopListData> ExchangeTicketShopList {
    get {
      return this._ExchangeTicketShopList;
    }
    set {
      this._ExchangeTicketShopList = value;
    }
  }
  public int ExchangeTicketId {
    get {
      return this._exchangeTicketId;
    }
    set {
      this._exchangeTicketId = value;
    }
  }
  public int ExchangeTicketShopId {
    get {
      return this._exchangeTicketShopId;
    }
    set {
      this._exchangeTicketShopId = value;
    }
  }
  public int ExchangeTicketCostType {
    get {
      return this._exchangeTicketCostType;
    }
    set {
      this._exchangeTicketCostType = value;
    }
  }
  public bool IsExchangeKira {
    get {
      return this._isExchangeKira;
    }
    set {
      this._isExchangeKira = value;
    }
  }
  public bool IsExchangeJob {
    get {
      return this._isExchangeJob;
    }
    set {
      this._isExchangeJob = value;
    }
  }
  public int ExchangeTicketItemId {
    get {
      return this._exchangeTicketItemId;
    }
    set {
      this._exchangeTicketItemId = value;
    }
  }
  public int ExchangeTicketItemNum {
    get {
      return this._exchangeTicketItemNum;
    }
    set {
      this._exchangeTicketItemNum = value;
    }
  }
  /// <summary>
  /// Configures the shared exchange dialog to turn one unit of crystal into three of crystalFree,
  /// shown under parent. Current balances are clamped at 0 for display. UserStatus must be loaded,
  /// because playerInfo is read without a null check.
  /// </summary>
  public static void ReqExchangeToBlue(System.Action callback, UIBase parent) {
    UIDialogBlackMarketExchange uidialogBlackMarketExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", false, null, parent);
    uidialogBlackMarketExchange.TitleName = "レッドクリスタルを交換する";
    uidialogBlackMarketExchange.UseItemName = "レッドクリスタル";
    uidialogBlackMarketExchange.GetItemName = "ブルークリスタル";
    uidialogBlackMarketExchange.ChangeLimitNum = 0;
    uidialogBlackMarketExchange.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
    uidialogBlackMarketExchange.shopExchangeId = 901;
    uidialogBlackMarketExchange.prizeReceiveFlg = 0;
    uUserStatusData uuserStatusData = (masterDataManager.Instance.UserStatus != null) ? masterDataManager.Instance.UserStatus.playerInfo : null;
    uidialogBlackMarketExchange.UseItemBeforeTotalNum = UnityEngine.Mathf.Max(0, uuserStatusData.crystal);
    uidialogBlackMarketExchange.GetItemBeforeTotalNum = UnityEngine.Mathf.Max(0, uuserStatusData.crystalFree);
    uidialogBlackMarketExchange.UseItemNum = 1;
    uidialogBlackMarketExchange.GetItemNum = 3;
    uidialogBlackMarketExchange.useItemId = 1;
    uidialogBlackMarketExchange.getItemId = 2;
    uidialogBlackMarketExchange.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;
    uidialogBlackMarketExchange.callback = callback;
    uidialogBlackMarketExchange.SetView();
  }
  /// <summary>
  /// Loads the exchange-ticket limit list from simple JSON on first use, then walks every ticket.
  /// An open ticket whose display window contains now sets the result to its item id, or to 0 when
  /// the user's itemLife for it is 0. Later tickets override earlier ones. Example: tickets A and B
  /// both in window, A owned and B not, return 0.
  /// </summary>
  public int GetExchangeTicketLimitItemId() {
    if (masterDataManager.Instance.SimpleExchangeTicketLimitList == null) {
      masterDataManager.Instance.SimpleExchangeTicketLimitList = UISupporter.GetSimpleJson<APISimpleExchangeTicketLimit>("EXCHANGE_TICKET_LIMIT", null);
    }
    if (masterDataManager.Instance.SimpleExchangeTicketLimitList == null) {
      return 0;
    }
    if (masterDataManager.Instance.SimpleExchangeTicketLimitList.ticketList == null || masterDataManager.Instance.SimpleExchangeTicketLimitList.ticketList.Count <= 0) {
      return 0;
    }
    int num = 0;
    System.DateTime nowTime = System.DateTime.Parse(masterDataManager.Instance.UserTime.dateTime);
    foreach (APIExchangeTicketLimitData apiexchangeTicketLimitData in masterDataManager.Instance.SimpleExchangeTicketLimitList.ticketList) {
      if (apiexchangeTicketLimitData.isOpen != 0) {
        if (UISupporter.IsIncludeBetweenStartEndTime(nowTime, apiexchangeTicketLimitData.limitDispStartDate, apiexchangeTicketLimitData.limitDispEndDate, 0, false)) {
          num = apiexchangeTicketLimitData.itemId;
          uUserItemListData userItem = masterDataManager.Instance.GetUserItem(num);
          int num2 = (userItem == null) ? 0 : userItem.itemLife;
          if (num2 == 0) {
            num = 0;
          }
        }
      }
    }
    return num;
  }
  /// <summary>
  /// Searches the general simple-number list, then the Avalon War list. The first list that
  /// contains key wins, and missing lists are skipped.
  /// </summary>
  private static SimpleNumberData _GetSimpleNumberData(string key) {
    List<List<SimpleNumberData>> numberLists = new System.Collections.Generic.List<System.Collections.Generic.List<SimpleNumberData>>
    {
      masterDataManager.Instance.MasterSimpleNumberList,
      masterDataManager.Instance.MasterSimpleNumberAvalonWarList
    };
    foreach (List<SimpleNumberData> numberList in numberLists) {
      if (numberList != null) {
        SimpleNumberData simpleNumberData = numberList.Find((SimpleNumberData x) => x.Key == key);
        if (simpleNumberData != null) {
          return simpleNumberData;
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Returns 0 when key is missing or its value is not an integer.
  /// </summary>
  public static int GetSimpleNumberInt(string key) {
    SimpleNumberData simpleNumberData = UISupporter._GetSimpleNumberData(key);
    if (simpleNumberData == null) {
      return 0;
    }
    int result = 0;
    int.TryParse(simpleNumberData.Value, out result);
    return result;
  }
  public static float GetSimpleNumberFloat(string key) {
    SimpleNumberData simpleNumberData = UISupporter._GetSimpleNumberData(key);
    if (simpleNumberData == null) {
      return 0f;
    }
    float result = 0f;
    float.TryParse(simpleNumberData.Value, out result);
    return result;
  }
  /// <summary>
  /// True only for integer values above 0; a non-integer value reads as false.
  /// </summary>
  public static bool GetSimpleNumberBool(string key) {
    SimpleNumberData simpleNumberData = UISupporter._GetSimpleNumberData(key);
    if (simpleNumberData == null) {
      return false;
    }
    int number = 0;
    int.TryParse(simpleNumberData.Value, out number);
    return number > 0;
  }
  /// <summary>
  /// Returns default(DateTime) when key is missing or its value does not parse.
  /// </summary>
  public static System.DateTime GetSimpleDateTime(string key) {
    System.DateTime result = default(System.DateTime);
    SimpleNumberData simpleNumberData = UISupporter._GetSimpleNumberData(key);
    if (simpleNumberData == null) {
      return result;
    }
    System.DateTime.TryParse(simpleNumberData.Value, out result);
    return result;
  }
  /// <summary>
  /// Uses dst when given, otherwise the master JSON list, and builds T from the matching value's
  /// MiniJSON dictionary. Returns null when the list or the key is missing.
  /// </summary>
  public static T GetSimpleJson<T>(string key, List<SimpleJsonData> dst = null) where T : APIResponseBase {
    List<SimpleJsonData> jsonList = dst;
    if (jsonList == null) {
      jsonList = masterDataManager.Instance.MasterSimpleJsonList;
    }
    if (jsonList == null) {
      return null;
    }
    SimpleJsonData simpleJsonData = jsonList.Find((SimpleJsonData x) => x.Key == key);
    if (simpleJsonData == null) {
      return null;
    }
    Dictionary<string, object> args = MiniJSON.Json.Deserialize(simpleJsonData.Value) as Dictionary<string, object>;
    return APIResponseBase.CreateInstanceMethod<T>(args);
  }
  public static string GetSimpleJsonResponse(string key) {
    List<SimpleJsonData> masterSimpleJsonResponseList = masterDataManager.Instance.MasterSimpleJsonResponseList;
    SimpleJsonData simpleJsonData = masterSimpleJsonResponseList.Find((SimpleJsonData x) => x.Key == key);
    return (simpleJsonData == null) ? null : simpleJsonData.Value;
  }
  public static string GetSimleBgmName(string key) {
    List<SimpleBgmData> masterSimpleBgmList = masterDataManager.Instance.MasterSimpleBgmList;
    SimpleBgmData simpleBgmData = masterSimpleBgmList.Find((SimpleBgmData x) => x.Key == key);
    return (simpleBgmData == null) ? null : simpleBgmData.Value;
  }
  /// <summary>
  /// Plays the key's sound effect at once when its delay parses to 0 or less, including an
  /// unparsable delay. Otherwise it plays after that many seconds, on a coroutine run by the
  /// singleton.
  /// </summary>
  public static void SePlay(string key) {
    List<SimpleSeData> masterSimpleSeList = masterDataManager.Instance.MasterSimpleSeList;
    SimpleSeData simpleSeData = masterSimpleSeList.Find((SimpleSeData x) => x.Key == key);
    if (simpleSeData == null) {
      return;
    }
    float delay = 0f;
    float.TryParse(simpleSeData.delay, out delay);
    if (delay <= 0f) {
      SoundManager.SeStagingPlay(simpleSeData.Value, 1f, false);
    } else {
      RsUtil.StartCoroutineSafe(RsSingleton<UISupporter>.Instance, UISupporter._SePlay(simpleSeData, delay));
    }
  }
  private static System.Collections.IEnumerator _SePlay(SimpleSeData master, float delay) {
    yield return new UnityEngine.WaitForSeconds(delay);
    SoundManager.SeStagingPlay(master.Value, 1f, false);
    yield break;
  }
  public static void ChangeButtonSeForCancel(UIButtonTween button) {
    button.ChangeSe(SoundManager.SE_ID._CANCEL);
  }
  public static void ChangeButtonSeForAccept(UIButtonTween button) {
    button.ChangeSe(SoundManager.SE_ID._ACCEPT);
  }
  public static void ChangeButtonSeForNone(UIButtonTween button) {
    button.ChangeSe(SoundManager.SE_ID._NONE);
  }
  public static string GetElixirNum(int num) {
    return NumberDisp.Instance.ConvNum(num, 3, false, false);
  }
  public static string GetCrystalNum(int num) {
    return NumberDisp.Instance.ConvNum(num, 4, false, false);
  }
  public static string GetCrystalNumNew(int num) {
    return NumberDisp.Instance.ConvNum(num, 4, false, false);
  }
  public static string GetMoneyNum(int num) {
    return NumberDisp.Instance.ConvNum(num, 4, false, false);
  }
  public static string GetGeneralString(int num) {
    return NumberDisp.Instance.ConvNum(num, 9, false, false);
  }
  /// <summary>
  /// Month and day are written without leading zeros.
  /// </summary>
  public static string GetDateString(System.DateTime dateTime) {
    return dateTime.ToString("yyyy/M/d");
  }
  public static string GetDateStringFull(System.DateTime dateTime) {
    return dateTime.ToString("yyyy/M/d HH:mm");
  }
  public static string GetDateStringFull2Line(System.DateTime dateTime) {
    return dateTime.ToString("yyyy/M/d\nHH:mm");
  }
  public static string GetDateStringMDH(System.DateTime dateTime) {
    return dateTime.ToString("M/d HH:mm");
  }
  public static string GetDateStringOnlyTime(System.DateTime dateTime) {
    return dateTime.ToString("HH:mm");
  }
  public static string GetDateStringNoYear(System.DateTime dateTime) {
    return dateTime.ToString("M/d");
  }
  /// <summary>
  /// Describes how long ago targetTime was, measured from nowTime. Four or more whole days back
  /// gives a fixed text, and one to three days gives that day count. More than an hour back gives
  /// the hours plus one, so 90 minutes back gives 2. Any whole minutes back give the one-hour text.
  /// Anything later, or under a minute back, gives the green online label.
  /// </summary>
  public static string GetBeforeString(System.DateTime targetTime, System.DateTime nowTime) {
    System.TimeSpan timeSpan = targetTime - nowTime;
    if (timeSpan.Days < -3) {
      return "3日以上";
    }
    if (timeSpan.Days < 0) {
      return -timeSpan.Days + "日前";
    }
    if (timeSpan.TotalHours < -1.0) {
      return -timeSpan.Hours + 1 + "時間前";
    }
    if (timeSpan.Minutes < 0) {
      return "1時間前";
    }
    return "[33d700]オンライン[-]";
  }
  /// <summary>
  /// Movie id for a raid boss: (raidbossId + 1000) * 100, plus 1 for the ending. Example: raid boss
  /// 3 gives opening 100300 and ending 100301.
  /// </summary>
  public static int GetSubdueMovieId(int raidbossId, bool isOp) {
    return (raidbossId + 1000) * 100 + ((!isOp) ? 1 : 0);
  }
  /// <summary>
  /// Uses the area's displayData2 as the raid boss id; returns -1 when the area is not found.
  /// </summary>
  public static int GetRaidbossIdForAreaId(int areaId) {
    uAreaListData areaListDataForAreaId = UISupporter.GetAreaListDataForAreaId(areaId);
    if (areaListDataForAreaId == null) {
      LogHelper.LogWarning("@@ illigal areaId = " + areaId);
      return -1;
    }
    return areaListDataForAreaId.displayData2;
  }
  /// <summary>
  /// True when the raid boss opening movie for the area exists and is unwatched. A missing area or
  /// movie gives false.
  /// </summary>
  public static bool IsBootSubdueOp(int areaId) {
    int raidbossIdForAreaId = UISupporter.GetRaidbossIdForAreaId(areaId);
    if (raidbossIdForAreaId < 0) {
      return false;
    }
    int movieId = UISupporter.GetSubdueMovieId(raidbossIdForAreaId, true);
    uWorldMovieListData uworldMovieListData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == movieId);
    if (uworldMovieListData == null) {
      LogHelper.LogWarning("@@ illigal movieId = " + movieId);
      return false;
    }
    return !uworldMovieListData.watchedFlg;
  }
  /// <summary>
  /// Plays a raid boss ending, then opens the world quest list on its stage-list part. Only raid
  /// boss 1 sets isGotoMyPage.
  /// </summary>
  public static void BootSubdueEdForQuestList(int raidbossId) {
    masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
    masterDataManager.Instance.QuestRaidbossMovieInfo.endingRaidbossId = raidbossId;
    masterDataManager.Instance.isGotoMyPage = (raidbossId == 1);
    System.Action<UIScreenSubdueMissionMovie> action = delegate(UIScreenSubdueMissionMovie screen) {
      screen.SetFinishCallback(delegate() {
        System.Action<UIScreenWorldQuestList> action2 = delegate(UIScreenWorldQuestList _questListR) {
          _questListR.NowDispPart = UIScreenWorldQuestList.DispPart.StageList;
        };
        RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, action2);
      });
    };
    RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie", true, false, false, action);
  }
  /// <summary>
  /// Returns, in master order, the ids of normal-type raid bosses whose ending movie exists and is
  /// unwatched.
  /// </summary>
  public static System.Collections.Generic.List<int> GetNotClearRaidbossIdList() {
    List<int> raidbossIds = new System.Collections.Generic.List<int>();
    List<RaidbossData> normalRaidbosses = masterDataManager.Instance.MasterRaidbossList.FindAll((RaidbossData x) => x.RaidbossType == RaidbossData.eRaidbossType.Normal);
    foreach (RaidbossData raidbossData in normalRaidbosses) {
      raidbossIds.Add(raidbossData.RaidbossId);
    }
    List<int> notClearIds = new System.Collections.Generic.List<int>();
    foreach (int raidbossId in raidbossIds) {
      if (UISupporter.IsNotClearRaidbossId(raidbossId)) {
        notClearIds.Add(raidbossId);
      }
    }
    return notClearIds;
  }
  /// <summary>
  /// False when the movie list is missing or empty, or the ending movie row is absent. True only
  /// when the row exists and its watchedFlg is unset.
  /// </summary>
  public static bool IsNotClearRaidbossId(int raidbossId) {
    int subdueMovieId = UISupporter.GetSubdueMovieId(raidbossId, false);
    if (masterDataManager.Instance.UserWorldQuestMovieList == null || RsUtil.IsNullOrEmpty<uWorldMovieListData>(masterDataManager.Instance.UserWorldQuestMovieList.movieList)) {
      return false;
    }
    uWorldMovieListData uworldMovieListData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == subdueMovieId);
    return !(uworldMovieListData == null) && !uworldMovieListData.watchedFlg;
  }
  /// <summary>
  /// An uncleared boss's ending is due once its win count reaches the last reward's Count. Example:
  /// Count 5 with 5 wins returns true, and with 4 wins false. Missing progress or last-reward rows
  /// return false.
  /// </summary>
  public static bool IsBootSubdueEd(int raidbossId) {
    if (!UISupporter.IsNotClearRaidbossId(raidbossId)) {
      return false;
    }
    uRaidbossProgressData uraidbossProgressData = masterDataManager.Instance.UserRaidbossProgress.raidbossProgressData.Find((uRaidbossProgressData x) => x.raidbossId == raidbossId);
    if (uraidbossProgressData == null) {
      return false;
    }
    int lastRewardCount = 0;
    RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
    RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
    if (raidbossLastReward == null) {
      LogHelper.LogWarning("illigal no exist lastReward, raidbossId = " + raidbossId);
      return false;
    }
    lastRewardCount = raidbossLastReward.Count;
    return uraidbossProgressData.winCount >= lastRewardCount;
  }
  /// <summary>
  /// Needs the last reward row, because Count is read directly.
  /// </summary>
  public static int GetLastRewardCount(int raidbossId) {
    RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
    RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
    return raidbossLastReward.Count;
  }
  public static ExtendRewardData GetLastRewardData(int raidbossId) {
    RaidbossData raidbossData = masterDataManager.Instance.GetRaidbossData(raidbossId);
    RaidbossRewardData raidbossLastReward = masterDataManager.Instance.GetRaidbossLastReward(raidbossId);
    return masterDataManager.Instance.MasterExtendRewardList.Find((ExtendRewardData x) => x.PrimaryId == raidbossLastReward.RaidbossRewardId && x.PrimaryKey == "raidboss_reward_id");
  }
  private void AwakeForTimeline() {
    this.ezTimeline = new UISupporter.EzTimeline();
  }
  /// <summary>
  /// Starts the timeline's opening playback on this singleton.
  /// </summary>
  public void PlayOp(System.Collections.Generic.List<int> sceneIdList, string nextScreenName, UISupporter.EzTimeline.CallbackMovieFinish callback = null) {
    LogHelper.Log("drararen_log @@@@@ PlayOp : " + nextScreenName);
    RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayOp(sceneIdList, nextScreenName, callback));
  }
  public void PlayOpFromHome(System.Collections.Generic.List<int> sceneIdList, string nextScreenName) {
    LogHelper.Log("drararen_log @@@@@ PlayOpFromHome : " + nextScreenName);
    RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayOpFromHome(sceneIdList, nextScreenName));
  }
  /// <summary>
  /// Plays the movies in play-only mode, then runs endCallback, which must not be null.
  /// </summary>
  public void PlayOpAndEndCallback(System.Collections.Generic.List<int> sceneIdList, System.Action endCallback) {
    RsUtil.StartCoroutineSafe(this, this.PlayOpCoroutineEndCallback(sceneIdList, endCallback));
  }
  private System.Collections.IEnumerator PlayOpCoroutineEndCallback(System.Collections.Generic.List<int> sceneIdList, System.Action endCallback) {
    LogHelper.Log("drararen_log @@@@@ PlayOpCoroutineEndCallback");
    yield return RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayOpPlayOnly(sceneIdList));
    endCallback();
    yield break;
  }
  public void PlayOpAndEndCallback(System.Collections.Generic.Dictionary<int, int> sceneIdList, System.Action endCallback) {
    RsUtil.StartCoroutineSafe(this, this.PlayOpCoroutineEndCallback(sceneIdList, endCallback));
  }
  private System.Collections.IEnumerator PlayOpCoroutineEndCallback(System.Collections.Generic.Dictionary<int, int> sceneIdList, System.Action endCallback) {
    LogHelper.Log("drararen_log @@@@@ PlayOpCoroutineEndCallback");
    yield return RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayOpPlayOnly(sceneIdList));
    endCallback();
    yield break;
  }
  public void PlayGacha(int sceneId, bool isBonus, UnityEngine.GameObject screenObject, System.Action callback) {
    RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayGacha(sceneId, isBonus, screenObject, callback));
  }
  /// <summary>
  /// Yields until the timeline has filled the gacha animation data.
  /// </summary>
  public System.Collections.IEnumerator SetPlayGacha(System.Collections.Generic.List<uGachaCard> cardList, System.Collections.Generic.List<uGachaBonus> bonusList) {
    yield return RsUtil.StartCoroutineSafe(this, this.ezTimeline.SetPlayGacha(cardList, bonusList));
    yield break;
  }
  public void PlayGacha_Raid(int sceneId, UnityEngine.GameObject screenObject, System.Action callback) {
    RsUtil.StartCoroutineSafe(this, this.ezTimeline.PlayGacha_Raid(sceneId, false, screenObject, callback));
  }
  public System.Collections.IEnumerator SetPlayGacha_Raid(System.Collections.Generic.List<uGachaCard> cardList) {
    yield return RsUtil.StartCoroutineSafe(this, this.ezTimeline.SetPlayGacha_Raid(cardList, null));
    yield break;
  }
  /// <summary>
  /// Selects which quest list masterQuestList returns for every world and quest lookup below.
  /// </summary>
  public static BattleManager.QUEST_TYPE QusetType {
    get {
      return _type;
    }
    set {
      _type = value;
    }
  }
  /// <summary>
  /// WORLD, METAL_RUSH and AVALON_WAR map to their own lists; any other type falls back to the user
  /// world quest list.
  /// </summary>
  private static uWorldQuestList masterQuestList {
    get {
      switch (UISupporter._type) {
        case BattleManager.QUEST_TYPE.WORLD:
          return masterDataManager.Instance.UserWorldQuestList;
        case BattleManager.QUEST_TYPE.METAL_RUSH:
          return masterDataManager.Instance.MetalRushQuestList;
        case BattleManager.QUEST_TYPE.AVALON_WAR:
          return masterDataManager.Instance.AvalonWarTop;
      }
      return masterDataManager.Instance.UserWorldQuestList;
    }
  }
  public static uWorldListData GetWorldListDataForWorldId(int worldId) {
    return UISupporter.GetWorldListDataForWorldId(worldId, UISupporter.masterQuestList);
  }
  public static uWorldListData GetWorldListDataForWorldId(int worldId, uWorldQuestList data) {
    if (data == null) {
      return null;
    }
    return data.worldList.Find((uWorldListData x) => x.worldId == worldId);
  }
  /// <summary>
  /// The area must exist, because its worldId is read directly.
  /// </summary>
  public static uWorldListData GetWorldListDataForAreaId(int areaId) {
    uAreaListData areaListDataForAreaId = UISupporter.GetAreaListDataForAreaId(areaId);
    return UISupporter.GetWorldListDataForWorldId(areaListDataForAreaId.worldId);
  }
  public static uAreaListData GetAreaListDataForAreaId(int areaId) {
    return UISupporter.GetAreaListDataForAreaId(areaId, UISupporter.masterQuestList);
  }
  /// <summary>
  /// Returns the first area with the id, searching the worlds in list order.
  /// </summary>
  private static uAreaListData GetAreaListDataForAreaId(int areaId, uWorldQuestList data) {
    if (data == null) {
      return null;
    }
    List<uWorldListData>.Enumerator enumerator = data.worldList.GetEnumerator();
    while (enumerator.MoveNext()) {
      uWorldListData uworldListData = enumerator.Current;
      uAreaListData uareaListData = uworldListData.areaList.Find((uAreaListData x) => x.worldAreaId == areaId);
      if (uareaListData != null) {
        return uareaListData;
      }
    }
    return null;
  }
  /// <summary>
  /// True when the world's opening movie (20000 + worldId) exists and is unwatched.
  /// </summary>
  public static bool IsNewWorld(int worldId) {
    int worldOpMovieId = UISupporter.GetWorldOpMovieId(worldId);
    uWorldMovieListData uworldMovieListData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldMovieId == worldOpMovieId);
    return uworldMovieListData != null && !uworldMovieListData.watchedFlg;
  }
  public static int GetWorldOpMovieId(int worldId) {
    return 20000 + worldId;
  }
  /// <summary>
  /// Sorts worlds by displayPriority and returns the last unlocked WORLD-type one, so at least one
  /// such world must exist. Example: priorities 1, 2 and 3, with 3 locked, return the priority-2
  /// world.
  /// </summary>
  public static int GetLatestWorldId() {
    List<uWorldListData> sortedWorlds = Enumerable.ToList<uWorldListData>(Enumerable.OrderBy<uWorldListData, int>(UISupporter.masterQuestList.worldList.ToArray(), (uWorldListData x) => x.displayPriority));
    List<uWorldListData> openWorlds = sortedWorlds.FindAll((uWorldListData x) => !x.lockingFlg && x.WorldType == uWorldListData.eWorldType.WORLD);
    return openWorlds[openWorlds.Count - 1].worldId;
  }
  /// <summary>
  /// Takes cleared worlds in list order, not by priority; returns 1 when none is cleared.
  /// </summary>
  public static int GetLatestClearedWorldId() {
    List<uWorldListData> clearedWorlds = UISupporter.masterQuestList.worldList.FindAll((uWorldListData x) => !x.lockingFlg && x.WorldType == uWorldListData.eWorldType.WORLD && x.achievementFlg == true);
    if (clearedWorlds.Count == 0) {
      return 1;
    }
    return clearedWorlds[clearedWorlds.Count - 1].worldId;
  }
  /// <summary>
  /// False for locked areas and for areas whose first quest is achieved. Otherwise true when the
  /// movie tied to the area is unwatched and plays before. The area, its first quest and that movie
  /// row must all exist.
  /// </summary>
  public static bool IsNewArea(int areaId, uWorldQuestList userWorldQuestList) {
    uAreaListData areaListDataForAreaId = UISupporter.GetAreaListDataForAreaId(areaId, userWorldQuestList);
    if (areaListDataForAreaId.lockingFlg) {
      return false;
    }
    // An area with an empty quest list is logged as an error.
    if (areaListDataForAreaId.questList.Count <= 0) {
      LogHelper.LogError("illigal area, because no exist quest : areaId = " + areaListDataForAreaId.worldAreaId);
    }
    if (areaListDataForAreaId.questList[0].achievementFlg) {
      return false;
    }
    uWorldMovieListData uworldMovieListData = masterDataManager.Instance.UserWorldQuestMovieList.movieList.Find((uWorldMovieListData x) => x.worldQuestId == areaId);
    return !uworldMovieListData.watchedFlg && uworldMovieListData.displayTiming == "before";
  }
  /// <summary>
  /// True when the story detect bit is set and the user has story quest data.
  /// </summary>
  public static bool IsNewAddStory() {
    return APIDetect.IsDetect(APIDetect.CATEGORY.STORY, APIDetectBit.Story.COUNTSTOP) && masterDataManager.Instance.StoryQuestTop.userStoryQuest != null;
  }
  /// <summary>
  /// True when the world detect bit is set and at least one area of a WORLD-type world is still
  /// unachieved.
  /// </summary>
  private static bool IsNewAnyWorld() {
    return APIDetect.IsDetect(APIDetect.CATEGORY.WORLD, APIDetectBit.World.COUNTSTOP) && !UISupporter.IsWorldCountStop();
  }
  /// <summary>
  /// New when any world has an unachieved area with display priority 1 or lower.
  /// </summary>
  public static bool IsNewAddWorld() {
    if (UISupporter.IsNewAnyWorld()) {
      foreach (uWorldListData uworldListData in UISupporter.masterQuestList.worldList) {
        foreach (uAreaListData uareaListData in uworldListData.areaList) {
          if (!uareaListData.achievementFlg && uareaListData.displayPriority <= 1) {
            return true;
          }
        }
      }
    }
    return false;
  }
  /// <summary>
  /// A new world takes precedence. Otherwise a saved added-area value counts when it is non-zero
  /// and not above the latest open world id.
  /// </summary>
  public static bool IsNewAddArea() {
    if (UISupporter.IsNewAddWorld()) {
      return false;
    }
    int addWorldArea = RsSingleton<SaveDataManager>.Instance.GetAddWorldArea(UISupporter.masterQuestList);
    return addWorldArea != 0 && UISupporter.GetLatestWorldId() >= addWorldArea;
  }
  /// <summary>
  /// Searches every world, area and quest in order for the quest id; null when it is absent.
  /// </summary>
  public static uQuestListData GetQuestData(int questId) {
    foreach (uWorldListData uworldListData in UISupporter.masterQuestList.worldList) {
      foreach (uAreaListData uareaListData in uworldListData.areaList) {
        foreach (uQuestListData uquestListData in uareaListData.questList) {
          if (uquestListData.worldQuestId == questId) {
            return uquestListData;
          }
        }
      }
    }
    return null;
  }
  /// <summary>
  /// Returns the first quest that requires questId, that is, the one unlocked after it; returns 0
  /// when no quest does.
  /// </summary>
  public static int GetQuestNextId(int questId) {
    foreach (uWorldListData uworldListData in UISupporter.masterQuestList.worldList) {
      foreach (uAreaListData uareaListData in uworldListData.areaList) {
        foreach (uQuestListData uquestListData in uareaListData.questList) {
          if (uquestListData.needQuestId == questId) {
            return uquestListData.worldQuestId;
          }
        }
      }
    }
    return 0;
  }
  /// <summary>
  /// Finds the world that requires worldId; returns 0 when no world does or the list is missing.
  /// </summary>
  public static int GetNextWorldId(int worldId) {
    uWorldQuestList masterQuestList = UISupporter.masterQuestList;
    if (masterQuestList == null) {
      return 0;
    }
    uWorldListData uworldListData = masterQuestList.worldList.Find((uWorldListData x) => x.needWorldId == worldId);
    return (uworldListData == null) ? 0 : uworldListData.worldId;
  }
  /// <summary>
  /// True when the quest's stage is the highest StageId in its area. Example: with stages 1, 2 and
  /// 3 in the area, a quest on stage 3 gives true.
  /// </summary>
  public static bool IsLastStage(int questId) {
    uQuestListData questData = UISupporter.GetQuestData(questId);
    if (questData == null) {
      return false;
    }
    int nowStageId = questData.StageId;
    int worldAreaId = questData.worldAreaId;
    uAreaListData areaListDataForAreaId = UISupporter.GetAreaListDataForAreaId(worldAreaId);
    List<uQuestListData> quests = new System.Collections.Generic.List<uQuestListData>(areaListDataForAreaId.questList);
    quests.Sort((uQuestListData x, uQuestListData y) => y.StageId - x.StageId);
    return nowStageId == quests[0].StageId;
  }
  /// <summary>
  /// Among quests that share this quest's stage, true when this one has the highest
  /// displayPriority.
  /// </summary>
  public static bool IsExistBossQuest(int questId) {
    uQuestListData questData = UISupporter.GetQuestData(questId);
    if (questData == null) {
      return false;
    }
    int nowStageId = questData.StageId;
    int worldAreaId = questData.worldAreaId;
    uAreaListData areaListDataForAreaId = UISupporter.GetAreaListDataForAreaId(worldAreaId);
    List<uQuestListData> quests = new System.Collections.Generic.List<uQuestListData>(areaListDataForAreaId.questList);
    quests = quests.FindAll((uQuestListData x) => x.StageId == nowStageId);
    quests.Sort((uQuestListData x, uQuestListData y) => y.displayPriority - x.displayPriority);
    return questId == quests[0].worldQuestId;
  }
  /// <summary>
  /// True when every area of every WORLD-type world is achieved; other world types are skipped.
  /// </summary>
  public static bool IsWorldCountStop() {
    foreach (uWorldListData uworldListData in UISupporter.masterQuestList.worldList) {
      if (uworldListData.WorldType != uWorldListData.eWorldType.WORLD) {
        continue;
      }
      using (List<uAreaListData>.Enumerator enumerator = uworldListData.areaList.GetEnumerator()) {
        while (enumerator.MoveNext()) {
          uAreaListData uareaListData = enumerator.Current;
          if (!uareaListData.achievementFlg) {
            return false;
          }
        }
      }
    }
    return true;
  }
  /// <summary>
  /// With AreaNum 0, every area must be achieved; otherwise the achieved count must reach AreaNum.
  /// Example: AreaNum 3 with 4 areas, 3 of them achieved, returns true.
  /// </summary>
  public static bool IsWorldClear(int worldId) {
    uWorldListData worldListDataForWorldId = UISupporter.GetWorldListDataForWorldId(worldId);
    int areaNum = worldListDataForWorldId.AreaNum;
    if (areaNum == 0) {
      foreach (uAreaListData uareaListData in worldListDataForWorldId.areaList) {
        if (!uareaListData.achievementFlg) {
          return false;
        }
      }
      return true;
    }
    int clearedAreaNum = 0;
    foreach (uAreaListData uareaListData2 in worldListDataForWorldId.areaList) {
      if (uareaListData2.achievementFlg) {
        clearedAreaNum++;
      }
    }
    return clearedAreaNum >= areaNum;
  }
  /// <summary>
  /// Matches the area's RaidbossId property, unlike GetAreaListDataForRaidbossId, which compares
  /// displayData2.
  /// </summary>
  public static int GetAreaIdFromRaidbossId(int raidbossId) {
    uWorldQuestList masterQuestList = UISupporter.masterQuestList;
    if (masterQuestList == null) {
      return 0;
    }
    foreach (uWorldListData uworldListData in masterQuestList.worldList) {
      uAreaListData uareaListData = uworldListData.areaList.Find((uAreaListData x) => x.RaidbossId == raidbossId);
      if (uareaListData != null) {
        return uareaListData.worldAreaId;
      }
    }
    return 0;
  }
  /// <summary>
  /// Counts the worlds in the normal category.
  /// </summary>
  public static int GetWorldNum() {
    uWorldQuestList masterQuestList = UISupporter.masterQuestList;
    List<uWorldListData> normalWorlds = masterQuestList.worldList.FindAll((uWorldListData x) => x.worldCategory == "normal");
    if (normalWorlds != null) {
      return normalWorlds.Count;
    }
    return 0;
  }
  /// <summary>
  /// Returns 0 when no world has that displayPriority.
  /// </summary>
  public static int GetWorldIdForPriority(int priority) {
    uWorldQuestList masterQuestList = UISupporter.masterQuestList;
    uWorldListData uworldListData = masterQuestList.worldList.Find((uWorldListData x) => x.displayPriority == priority);
    return (uworldListData != null) ? uworldListData.worldId : 0;
  }
  /// <summary>
  /// Walks WORLD-type master rows by displayPriority, adding every id. It stops once it has counted
  /// priority worlds with ids below 500. Returns the ids up to that point, or null if that many
  /// such worlds do not exist. Example: ids 1, 501, 2 and 3 with priority 2 give [1, 501, 2].
  /// </summary>
  public static System.Collections.Generic.List<int> GetWorldIdListFromWorldPriority(int priority) {
    List<int> worldIds = new System.Collections.Generic.List<int>();
    List<uWorldListData> worldM = masterDataManager.Instance.WorldM.masterData.worldM;
    List<uWorldListData> worlds = worldM.FindAll((uWorldListData x) => x.WorldType == uWorldListData.eWorldType.WORLD);
    worlds.Sort((uWorldListData x, uWorldListData y) => x.displayPriority - y.displayPriority);
    int count = 0;
    int foundWorldId = 0;
    foreach (uWorldListData uworldListData in worlds) {
      worldIds.Add(uworldListData.worldId);
      if (uworldListData.worldId < 500) {
        count++;
        if (count >= priority) {
          foundWorldId = uworldListData.worldId;
          break;
        }
      }
    }
    return (foundWorldId != 0) ? worldIds : null;
  }
  /// <summary>
  /// Same walk, counting worlds with ids of 500 or more. Example: ids 1, 501, 2 and 502 with
  /// priority 1 give [1, 501].
  /// </summary>
  public static System.Collections.Generic.List<int> GetWorldIdListFromWorldIkai(int priority) {
    List<int> worldIds = new System.Collections.Generic.List<int>();
    List<uWorldListData> worldM = masterDataManager.Instance.WorldM.masterData.worldM;
    List<uWorldListData> worlds = worldM.FindAll((uWorldListData x) => x.WorldType == uWorldListData.eWorldType.WORLD);
    worlds.Sort((uWorldListData x, uWorldListData y) => x.displayPriority - y.displayPriority);
    int count = 0;
    int foundWorldId = 0;
    foreach (uWorldListData uworldListData in worlds) {
      worldIds.Add(uworldListData.worldId);
      if (uworldListData.worldId >= 500) {
        count++;
        if (count >= priority) {
          foundWorldId = uworldListData.worldId;
          break;
        }
      }
    }
    return (foundWorldId != 0) ? worldIds : null;
  }
  /// <summary>
  /// Same exchange setup as ReqExchangeToBlue, but requested with true and no parent; _callback
  /// becomes the dialog's callback.
  /// </summary>
  public static void ReqDialogExchangeBlueToRed(System.Action _callback = null) {
    UIDialogBlackMarketExchange uidialogBlackMarketExchange = RsGUIManager.ReqDialog<UIDialogBlackMarketExchange>("BlackMarket/UIDialogBlackMarketExchange", true, null, null);
    uidialogBlackMarketExchange.TitleName = "レッドクリスタルを交換する";
    uidialogBlackMarketExchange.UseItemName = "レッドクリスタル";
    uidialogBlackMarketExchange.GetItemName = "ブルークリスタル";
    uidialogBlackMarketExchange.ChangeLimitNum = 0;
    uidialogBlackMarketExchange.noteText = "※ブルークリスタルからレッドクリスタルへの交換はできません";
    uidialogBlackMarketExchange.shopExchangeId = 901;
    uidialogBlackMarketExchange.prizeReceiveFlg = 0;
    uUserStatusData uuserStatusData = (masterDataManager.Instance.UserStatus != null) ? masterDataManager.Instance.UserStatus.playerInfo : null;
    uidialogBlackMarketExchange.UseItemBeforeTotalNum = UnityEngine.Mathf.Max(0, uuserStatusData.crystal);
    uidialogBlackMarketExchange.GetItemBeforeTotalNum = UnityEngine.Mathf.Max(0, uuserStatusData.crystalFree);
    uidialogBlackMarketExchange.UseItemNum = 1;
    uidialogBlackMarketExchange.GetItemNum = 3;
    uidialogBlackMarketExchange.useItemId = 1;
    uidialogBlackMarketExchange.getItemId = 2;
    uidialogBlackMarketExchange.type = UIDialogBlackMarketExchange.ExchangeType.CRYSTAL;
    uidialogBlackMarketExchange.callback = _callback;
    uidialogBlackMarketExchange.SetView();
  }
  public static readonly int BLUE_CRYSTAL_ONE_INVITE;
  private static readonly System.DateTime UNIX_EPOCH;
  private uShopListData _blackMarketItem;
  private uShopListData _blackMarketSet;
  private uShopListData _blackMarketTicket;
  private uShopListData _jobAvatarTicket;
  private uShopListData _raibowOrbSR;
  private uShopListData _raibowOrbSSR;
  private System.Collections.Generic.List<uShopListData> _ExchangeTicketShopList;
  private int _exchangeTicketId;
  private int _exchangeTicketShopId;
  private int _exchangeTicketCostType;
  private bool _isExchangeKira;
  private bool _isExchangeJob;
  private int _exchangeTicketItemId;
  private int _exchangeTicketItemNum;
  private UISupporter.EzTimeline ezTimeline;
  private static BattleManager.QUEST_TYPE _type;
  /// <summary>
  /// Static read-only views of the player's crystal balances; each reads 0 when user status is not
  /// loaded.
  /// </summary>
  public class Param {
    public Param() {
    }
    private static uUserStatusData PlayerInfo {
      get {
        uUserStatus userStatus = masterDataManager.Instance.UserStatus;
        return (userStatus == null) ? null : userStatus.playerInfo;
      }
    }
    public static int CrystalPay {
      get {
        uUserStatusData playerInfo = UISupporter.Param.PlayerInfo;
        return (playerInfo == null) ? 0 : playerInfo.crystal;
      }
    }
    public static string CrystalPayString {
      get {
        return UISupporter.GetCrystalNumNew(UISupporter.Param.CrystalPay);
      }
    }
    public static int CrystalFree {
      get {
        uUserStatusData playerInfo = UISupporter.Param.PlayerInfo;
        return (playerInfo == null) ? 0 : playerInfo.crystalFree;
      }
    }
    public static string CrystalFreeString {
      get {
        return UISupporter.GetCrystalNumNew(UISupporter.Param.CrystalFree);
      }
    }
  }
  /// <summary>
  /// NONE is GetOpenEventType's no-event result and has no category name.
  /// </summary>
  public enum EVENT_TYPE {
    NONE,
    FULLMOON,
    METAL_RUSH,
    RUINS_MISSION,
    JOKER_HOUSE,
    MINE,
    MINE_BEFORE
  }
  public enum SCROLL_SPEED {
    SLOW,
    NORMAL,
    FAST
  }
  /// <summary>
  /// WORLD1 is 0 and WORLD2 jumps to 2; each later member counts up from there, so TUTORIAL is 4
  /// and MINIMINE is 11.
  /// </summary>
  public enum WORLD_ID {
    WORLD1,
    WORLD2 = 2,
    WORLD3,
    TUTORIAL,
    FULLMOON,
    UNDERWORLD,
    METALRUSH,
    ERRANDRODORI,
    JOKER,
    MINE,
    DOOR,
    MINIMINE
  }
  /// <summary>
  /// Plays lists of opening movies and gacha animations through AnimatorManager. PlaySceneList
  /// consumes playList one scene per end callback. It sets isTimelineFinish when the list empties,
  /// or isRaidBreak when a non-positive id hands control to a raid boss movie screen; the PlayOp
  /// variants wait on these flags. A single instance is shared, so starting a new playback replaces
  /// the play list and flags of any running one.
  /// </summary>
  public class EzTimeline {
    private System.Action endCallback;
    private float fadeTime;
    private AnimationOpening.FadeType startFade;
    private AnimationOpening.FadeType endFade;
    private System.Collections.Generic.List<int> playList;
    /// <summary>
    /// isTimelineFinish means every scene has played. isRaidBreak means the chain has stopped,
    /// either finished or interrupted by a raid boss entry. isOnlyPlay selects play-only mode,
    /// which skips the next-screen request.
    /// </summary>
    private bool isTimelineFinish;
    private bool isOnlyPlay;
    private bool isRaidBreak;
    public EzTimeline() {
    }
    /// <summary>
    /// Shows the tutorial screen with tutorial steps off, then plays the scenes. Next it waits for
    /// callback's coroutine, destroys the talk, clears FULL_SCREEN, requests nextScreenName, saves
    /// and re-enables the main camera. A raid boss entry in the list ends the routine early,
    /// leaving the raid boss movie screen in charge.
    /// </summary>
    public System.Collections.IEnumerator PlayOp(System.Collections.Generic.List<int> sceneIdList, string nextScreenName, UISupporter.EzTimeline.CallbackMovieFinish callback = null) {
      LogHelper.Log("drararen_log @@@@@ PlayOp : Create UIScreenTutorial");
      LogHelper.Log("drararen_log @@@@@ PlayOp : sceneIdList.Count : " + sceneIdList.Count);
      this.isOnlyPlay = false;
      this.isRaidBreak = false;
      UIScreenTutorial screen = null;
      System.Action<UIScreenTutorial> action = delegate(UIScreenTutorial tmp) {
        screen = tmp;
      };
      RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, action);
      // Waits for the setup action to hand over the created screen.
      while (!screen) {
        yield return null;
      }
      screen.isEnableTutorial = false;
      this.playList = new System.Collections.Generic.List<int>();
      this.playList.AddRange(sceneIdList);
      this.isTimelineFinish = false;
      this.PlaySceneList();
      while (!this.isRaidBreak) {
        yield return null;
      }
      // After isRaidBreak, an unfinished timeline means a raid boss movie took over.
      if (!this.isTimelineFinish) {
        yield break;
      }
      while (!this.isTimelineFinish) {
        yield return null;
      }
      Debug.LogWarning("@@@@@@ isTimelineFinish Finish!!!!!", false);
      // callback returns a Coroutine, which is yielded so its work completes before the next
      // screen is requested.
      if (callback != null) {
        yield return callback();
      }
      LogHelper.Log("drararen_log @@@@@ ?????? : " + nextScreenName);
      LogHelper.Log("drararen_log @@@@@ isOnlyPlay : " + this.isOnlyPlay);
      if (!this.isOnlyPlay) {
        RsSingleton<TalkManager>.Instance.DestroyTalk();
        screen.attribute &= ~UIBase.UIAttribute.FULL_SCREEN;
        RsGUIManager.ReqScreen(nextScreenName, true, false, false, null);
        RsSingleton<SaveDataManager>.Instance.Save();
        // GameObject.Find must return the CameraMAIN object, because GetComponent is called on the
        // result.
        UnityEngine.GameObject cameraObj = UnityEngine.GameObject.Find("CameraMAIN");
        UnityEngine.Camera mainCamera = cameraObj.GetComponent<UnityEngine.Camera>();
        if (mainCamera != null) {
          mainCamera.enabled = true;
        }
      }
      yield break;
    }
    /// <summary>
    /// Like PlayOp, but it creates the tutorial screen only when IsRareRaidEd is set, clearing that
    /// flag, and it takes no callback.
    /// </summary>
    public System.Collections.IEnumerator PlayOpFromHome(System.Collections.Generic.List<int> sceneIdList, string nextScreenName) {
      LogHelper.Log("drararen_log @@@@@ PlayOp : Create UIScreenTutorial");
      LogHelper.Log("drararen_log @@@@@ PlayOp : sceneIdList.Count : " + sceneIdList.Count);
      this.isOnlyPlay = false;
      this.isRaidBreak = false;
      if (masterDataManager.eventWork.IsRareRaidEd) {
        UIScreenTutorial screen = null;
        System.Action<UIScreenTutorial> action = delegate(UIScreenTutorial tmp) {
          screen = tmp;
        };
        RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, action);
        while (!screen) {
          yield return null;
        }
        screen.isEnableTutorial = false;
        masterDataManager.eventWork.IsRareRaidEd = false;
      }
      this.playList = new System.Collections.Generic.List<int>();
      this.playList.AddRange(sceneIdList);
      this.isTimelineFinish = false;
      this.PlaySceneList();
      while (!this.isRaidBreak) {
        yield return null;
      }
      if (!this.isTimelineFinish) {
        yield break;
      }
      while (!this.isTimelineFinish) {
        yield return null;
      }
      LogHelper.Log("drararen_log @@@@@ ?????? : " + nextScreenName);
      LogHelper.Log("drararen_log @@@@@ isOnlyPlay : " + this.isOnlyPlay);
      if (!this.isOnlyPlay) {
        RsSingleton<TalkManager>.Instance.DestroyTalk();
        RsGUIManager.ReqScreen(nextScreenName, true, false, false, null);
        RsSingleton<SaveDataManager>.Instance.Save();
        UnityEngine.GameObject cameraObj = UnityEngine.GameObject.Find("CameraMAIN");
        UnityEngine.Camera mainCamera = cameraObj.GetComponent<UnityEngine.Camera>();
        if (mainCamera != null) {
          mainCamera.enabled = true;
        }
      }
      yield break;
    }
    /// <summary>
    /// Plays the list without moving to another screen, then shows a movie notice for the first id
    /// and waits for it before tidying up. sceneIdList must not be empty.
    /// </summary>
    public System.Collections.IEnumerator PlayOpPlayOnly(System.Collections.Generic.List<int> sceneIdList) {
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : Create UIScreenTutorial");
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : sceneIdList.Count : " + sceneIdList.Count);
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : sceneIdList[0] : " + sceneIdList[0]);
      this.isOnlyPlay = true;
      UIScreenTutorial screen = null;
      System.Action<UIScreenTutorial> action = delegate(UIScreenTutorial tmp) {
        screen = tmp;
      };
      RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, action);
      while (!screen) {
        yield return null;
      }
      screen.isEnableTutorial = false;
      this.playList = new System.Collections.Generic.List<int>();
      this.playList.AddRange(sceneIdList);
      this.isTimelineFinish = false;
      this.PlaySceneList();
      while (!this.isTimelineFinish) {
        yield return null;
      }
      bool _wait = false;
      UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null, null);
      dialog.Boot(UIDialogNotice.TYPE.MOVIE, sceneIdList[0], 
        delegate {
          _wait = true;
        });
      while (!_wait) {
        yield return null;
      }
      RsSingleton<TalkManager>.Instance.DestroyTalk();
      screen.attribute &= ~UIBase.UIAttribute.FULL_SCREEN;
      RsSingleton<SaveDataManager>.Instance.Save();
      UnityEngine.GameObject cameraObj = UnityEngine.GameObject.Find("CameraMAIN");
      UnityEngine.Camera mainCamera = cameraObj.GetComponent<UnityEngine.Camera>();
      if (mainCamera != null) {
        mainCamera.enabled = true;
      }
      yield break;
    }
    /// <summary>
    /// Plays only the first dictionary entry; a value of 1 adds the movie notice afterwards. It
    /// then handles the tapped banner's first-click monitor reward like co_CheckMonitor, also
    /// clearing TapBannerId, before tidying up.
    /// </summary>
    public System.Collections.IEnumerator PlayOpPlayOnly(System.Collections.Generic.Dictionary<int, int> sceneIdList) {
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : Create UIScreenTutorial");
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : sceneIdList.Count : " + sceneIdList.Count);
      this.isOnlyPlay = true;
      UIScreenTutorial screen = null;
      System.Action<UIScreenTutorial> action = delegate(UIScreenTutorial tmp) {
        screen = tmp;
      };
      RsGUIManager.ReqScreen<UIScreenTutorial>("UIScreenTutorial", true, false, false, action);
      // The screen is blacked out instantly until the tutorial screen exists, then faded back in
      // instantly.
      RsGUIManager.CameraFadeBlackOut(0f, null, true);
      while (!screen) {
        yield return null;
      }
      int _isMemory = 0;
      screen.isEnableTutorial = false;
      int _idx = 0;
      this.playList = new System.Collections.Generic.List<int>();
      foreach (System.Collections.Generic.KeyValuePair<int, int> pair in sceneIdList) {
        _idx = pair.Key;
        _isMemory = pair.Value;
        this.playList.Add(_idx);
        break;
      }
      this.isTimelineFinish = false;
      RsGUIManager.CameraFadeBlackIn(0f, null, true);
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : _idx : " + _idx);
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : _isMemory : " + _isMemory);
      this.PlaySceneList();
      while (!this.isTimelineFinish) {
        yield return null;
      }
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : AAA");
      if (_isMemory == 1) {
        LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : BBB");
        bool _wait_0 = false;
        UIDialogNotice dialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null, null);
        dialog.Boot(UIDialogNotice.TYPE.MOVIE, _idx, 
          delegate {
            _wait_0 = true;
          });
        while (!_wait_0) {
          yield return null;
        }
      }
      LogHelper.Log("drararen_log @@@@@ PlayOpPlayOnly : CCC");
      int _bannerId = masterDataManager.eventWork.TapBannerId;
      bool m_isWaitNext = true;
      bool _isNew = !RsSingleton<SaveDataManager>.Instance.GetNewEventBannerFlag(_bannerId);
      bool _isReward = !RsSingleton<SaveDataManager>.Instance.GetRewardEventBannerFlag(_bannerId);
      int _monitorId = 0;
      MonitorData _Monitor = masterDataManager.Instance.MasterMonitorList.Find((MonitorData x) => x.Name == "firstClick" && x.MonitorValue == _bannerId);
      if (_Monitor != null) {
        _monitorId = _Monitor.MonitorId;
      } else {
        _isReward = false;
      }
      if (_isReward) {
        m_isWaitNext = false;
        masterDataManager.Instance.UserMonitor = null;
        APIRequestSystemUserMonitor _request = new APIRequestSystemUserMonitor();
        _request.monitorId = _monitorId;
        APIAgent.Instance.AccessHidden(_request,         delegate(uUserMonitor res) {
          if (res != null) {
            if (res.monitoringFlg == 1) {
              string rewardText = "イベント参加報酬";
              int index = 0;
              int count = res.rewardList.rewardList.Count;
              bool isMultiple = count > 1;
              foreach (uUserMonitorRewardData uuserMonitorRewardData in res.rewardList.rewardList) {
                rewardText = uuserMonitorRewardData.GetRewardNameWithNum();
                if (index < count - 1 && isMultiple) {
                  rewardText += "\n";
                }
                index++;
              }
              UIDialogNotice uidialogNotice = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice", true, null, null);
              uidialogNotice.Boot(UIDialogNotice.TYPE.MESSAGE_AUTO, rewardText + "が\nプレゼントボックスへ送られました",               delegate() {
                m_isWaitNext = true;
              }, 1);
            } else {
              m_isWaitNext = true;
            }
          } else {
            m_isWaitNext = true;
          }
          masterDataManager.eventWork.TapBannerId = 0;
          RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
          RsSingleton<SaveDataManager>.Instance.SetRewardEventBannerFlag(_bannerId, true);
        }, delegate(APIError e) {
          m_isWaitNext = true;
        });
      } else if (_isNew) {
        RsSingleton<SaveDataManager>.Instance.SetNewEventBannerFlag(_bannerId, true);
        m_isWaitNext = true;
      } else {
        m_isWaitNext = true;
      }
      while (!m_isWaitNext) {
        yield return null;
      }
      RsSingleton<TalkManager>.Instance.DestroyTalk();
      screen.attribute &= ~UIBase.UIAttribute.FULL_SCREEN;
      RsSingleton<SaveDataManager>.Instance.Save();
      UnityEngine.GameObject cameraObj = UnityEngine.GameObject.Find("CameraMAIN");
      UnityEngine.Camera mainCamera = cameraObj.GetComponent<UnityEngine.Camera>();
      if (mainCamera != null) {
        mainCamera.enabled = true;
      }
      yield break;
    }
    /// <summary>
    /// Takes the first id. A positive id plays as an opening scene whose end callback calls this
    /// method again. A non-positive id opens the raid boss movie screen for the negated id and
    /// stops the chain with isRaidBreak. Example: [5, -3, 7] plays 5, opens raid boss 3 and never
    /// plays 7. An empty list sets both flags.
    /// </summary>
    private void PlaySceneList() {
      if (this.playList.Count > 0) {
        int sceneId = this.playList[0];
        this.playList.RemoveAt(0);
        if (sceneId > 0) {
          this.PlayOpScene(sceneId, 0f, delegate {
            this.PlaySceneList();
          }, AnimationOpening.FadeType.Non, AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.OPSkipType.Always);
        } else {
          int raidbossId = sceneId * -1;
          masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
          masterDataManager.Instance.QuestRaidbossMovieInfo.openingRaidbossId = raidbossId;
          System.Action<UIScreenSubdueMissionMovie> action = delegate(UIScreenSubdueMissionMovie screen) {
            screen.Boot(raidbossId);
          };
          RsGUIManager.ReqScreen<UIScreenSubdueMissionMovie>("UIScreenSubdueMissionMovie", true, false, false, action);
          this.isRaidBreak = true;
        }
      } else {
        this.isTimelineFinish = true;
        this.isRaidBreak = true;
      }
    }
    /// <summary>
    /// Stores the fades and the end callback for ScenePlayEndCallback and runs the start fade. It
    /// then fills AnimationOpeningData to start from frame 0 and runs the opening take.
    /// </summary>
    private void PlayOpScene(int sceneId, float FadeTime, System.Action EndCallback, AnimationOpening.FadeType StartFade = AnimationOpening.FadeType.BlackFadeIn, AnimationOpening.FadeType EndFade = AnimationOpening.FadeType.Non, AnimationOpening.OPSkipType SkipType = AnimationOpening.OPSkipType.Always) {
      this.fadeTime = FadeTime;
      this.endCallback = EndCallback;
      this.startFade = StartFade;
      this.endFade = EndFade;
      this.CameraFadeAutoStart(FadeTime, StartFade, delegate() {
        RsSingleton<TalkManager>.Instance.StartTimeline();
        masterDataManager.AnimationOpeningData.SceneId = sceneId;
        masterDataManager.AnimationOpeningData.CameraDisable = AnimationOpening.CameraDisableType.Non;
        masterDataManager.AnimationOpeningData.SkipType = SkipType;
        masterDataManager.AnimationOpeningData.PlayStartFadeType = StartFade;
        masterDataManager.AnimationOpeningData.PlayEndFadeType = EndFade;
        masterDataManager.AnimationOpeningData.StartFrame = 0;
        this.ExecuteTakeOpening(new System.Action(this.ScenePlayEndCallback));
      });
    }
    /// <summary>
    /// Start fades map each FadeIn type to the fade-out call of the same colour, and each FadeOut
    /// type to the fade-in call. Non, or any other value, calls back at once.
    /// </summary>
    private void CameraFadeAutoStart(float time, AnimationOpening.FadeType playStartFadeType, System.Action FadeEndCallback = null) {
      switch (playStartFadeType) {
        case AnimationOpening.FadeType.BlackFadeIn:
          RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.BlackFadeOut:
          RsGUIManager.CameraFadeBlackIn(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.WhiteFadeIn:
          RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.WhiteFadeOut:
          RsGUIManager.CameraFadeWhiteIn(time, FadeEndCallback, false);
          break;
        default:
          if (FadeEndCallback != null) {
            FadeEndCallback();
          }
          break;
      }
    }
    /// <summary>
    /// End fades use the opposite mapping to CameraFadeAutoStart; any other value calls back at
    /// once.
    /// </summary>
    private void CameraFadeAutoEnd(float time, AnimationOpening.FadeType playEndFadeType, System.Action FadeEndCallback = null) {
      switch (playEndFadeType) {
        case AnimationOpening.FadeType.BlackFadeIn:
          RsGUIManager.CameraFadeBlackIn(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.BlackFadeOut:
          RsGUIManager.CameraFadeBlackOut(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.WhiteFadeIn:
          RsGUIManager.CameraFadeWhiteIn(time, FadeEndCallback, false);
          break;
        case AnimationOpening.FadeType.WhiteFadeOut:
          RsGUIManager.CameraFadeWhiteOut(time, FadeEndCallback, false);
          break;
        default:
          if (FadeEndCallback != null) {
            FadeEndCallback();
          }
          break;
      }
    }
    private void ExecuteTakeOpening(System.Action callback) {
      AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.OPENING, 0);
      AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.OPENING, callback);
    }
    /// <summary>
    /// Exits the opening stage, starts the end fade without waiting for it, then continues with
    /// endCallback.
    /// </summary>
    private void ScenePlayEndCallback() {
      AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.OPENING);
      this.CameraFadeAutoEnd(this.fadeTime, this.endFade, delegate() {
      });
      if (this.endCallback != null) {
        this.endCallback();
      }
    }
    /// <summary>
    /// Fades to black, clears dialogs, the footer and the barriers, hides screenObject's panel,
    /// then preloads and runs the gacha take. When the take ends, UI camera input is re-enabled and
    /// callback runs. A bonus run clears sceneId and picks the bonus scene file, using the
    /// low-performance file when PerformanceManager reports low performance.
    /// </summary>
    public System.Collections.IEnumerator PlayGacha(int sceneId, bool isBonus, UnityEngine.GameObject screenObject, System.Action callback) {
      masterDataManager.Instance.stopwatch.Reset();
      masterDataManager.Instance.prevTotalTime = 0L;
      masterDataManager.Instance.stopwatch.Start();
      masterDataManager.Instance.DumpTimer("Gacha Start : OK1");
      masterDataManager.AnimationGachaData.sceneId = sceneId;
      if (isBonus) {
        masterDataManager.AnimationGachaData.sceneId = 0;
        GachaSceneData gachaSceneData = masterDataManager.Instance.MasterGachaSceneDataList.Find((GachaSceneData x) => x.SceneId == sceneId);
        if (gachaSceneData == null) {
          LogHelper.LogError("illigal no data, sceneId = " + sceneId);
        }
        masterDataManager.AnimationGachaData.bonusSceneName = ((!PerformanceManager.isLowPerformance) ? gachaSceneData.BonusFilename : gachaSceneData.BonusLowFilename);
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK2");
      bool isBlack = false;
      RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_IN_NEED_TIME, delegate() {
        isBlack = true;
      }, false);
      while (!isBlack) {
        yield return null;
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK3");
      RsGUIManager.RemoveDialogAll(true, null, false);
      RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Footer);
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
      screenObject.GetComponent<UIPanel>().alpha = 0f;
      masterDataManager.Instance.DumpTimer("Gacha Start : OK4");
      AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.GACHA, 0);
      AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.GACHA, null);
      while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.GACHA)) {
        yield return null;
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK5");
      AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.GACHA, delegate {
        RsGUIManager.uiCamera.useMouse = true;
        RsGUIManager.uiCamera.useTouch = true;
        if (callback != null) {
          callback();
        }
      });
      yield break;
    }
    /// <summary>
    /// Fills AnimationGachaData for each card in order, waiting for each card's material before
    /// moving to the next. It then packs the bonus entries and clears isWaiting. GachaPlay.hitCard
    /// must have at least as many entries as cardList.
    /// </summary>
    public System.Collections.IEnumerator SetPlayGacha(System.Collections.Generic.List<uGachaCard> cardList, System.Collections.Generic.List<uGachaBonus> bonusList) {
      masterDataManager.Instance.stopwatch.Reset();
      masterDataManager.Instance.prevTotalTime = 0L;
      masterDataManager.Instance.stopwatch.Start();
      masterDataManager.Instance.DumpTimer("################ SetGacha Start : OK1");
      CardData.eCardRare maxCardRare = CardData.eCardRare.NONE;
      masterDataManager.AnimationGachaData.Times = cardList.Count;
      masterDataManager.AnimationGachaData.Clear();
      masterDataManager.Instance.DumpTimer("################ SetGacha Start : OK2");
      for (int i = 0; i < cardList.Count; i++) {
        int extendRewardId = cardList[i].extendRewardId;
        LogHelper.LogWarning("UISupporterTimeline : extendRewardId : " + extendRewardId);
        ExtendRewardData reward = UISupporter.GetExtendRewardGachaData(extendRewardId);
        int cardId = (reward != null) ? reward.AssetValue : 0;
        CardData cardData = masterDataManager.Instance.GetCardData(cardId);
        if (cardData == null) {
          Debug.LogError("illigal cardData, extendRewardId : " + extendRewardId + " cardId : " + cardId);
        }
        masterDataManager.AnimationGachaData.OutCardID[i] = cardId;
        masterDataManager.AnimationGachaData.IsCardArray[i] = true;
        masterDataManager.AnimationGachaData.IsOutCardNew[i] = cardList[i].newGetFlg > 0;
        masterDataManager.AnimationGachaData.IsOutCardNewExchange[i] = cardList[i].newExchangeFlg > 0;
        masterDataManager.AnimationGachaData.AssetCategoryArray[i] = reward.AssetCategoryId;
        masterDataManager.AnimationGachaData.CardRarelityType[i] = cardData.Rare;
        LogHelper.Log("SetGacha : UISupporterTimeline : extendRewardId : " + extendRewardId);
        LogHelper.Log("SetGacha : UISupporterTimeline : data.AssetCategoryId : " + reward.AssetCategoryId);
        if (maxCardRare < cardData.Rare) {
          maxCardRare = cardData.Rare;
        }
        // Waiting here means the load callback writes slot i before the loop advances i.
        bool isLoaded = false;
        RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardId, null, delegate(UnityEngine.Material x) {
          masterDataManager.AnimationGachaData.OutCardMaterial[i] = x;
          LogHelper.Log("SetGacha : UISupporterTimeline : material : " + x.name);
          isLoaded = true;
        }, true);
        while (!isLoaded) {
          yield return null;
        }
        masterDataManager.AnimationGachaData.BonusAvatarIdList[i] = masterDataManager.Instance.GachaPlay.hitCard[i].BonusAvatarId;
      }
      masterDataManager.Instance.DumpTimer("################ SetGacha Start : OK3");
      masterDataManager.AnimationGachaData.MaxCardRare = maxCardRare;
      if (bonusList != null) {
        int count = 0;
        using (List<uGachaBonus>.Enumerator enumerator = bonusList.GetEnumerator()) {
          while (enumerator.MoveNext()) {
            uGachaBonus bonus = enumerator.Current;
            // Only bonus entries with IsBonus true are packed into the bonus arrays, from index
            // 0, and BonusTimes holds how many were packed.
            if (bonus.IsBonus) {
              int extendRewardId = bonus.extendRewardId;
              LogHelper.LogWarning("UISupporterTimeline : extendRewardId : " + extendRewardId);
              ExtendRewardData rewardData = UISupporter.GetExtendRewardGachaData(extendRewardId);
              int cardId = (rewardData != null) ? rewardData.AssetValue : 0;
              LogHelper.Log(" SetGacha : cardId : " + cardId);
              CardData cardData = masterDataManager.Instance.GetCardData(cardId);
              if (cardData == null) {
                Debug.LogError("illigal cardData, extendRewardId : " + extendRewardId + " cardId : " + cardId);
              }
              masterDataManager.AnimationGachaData.OutBonusCardID[count] = cardId;
              masterDataManager.AnimationGachaData.OutBonusLevel[count] = bonus.bonusLevel;
              masterDataManager.AnimationGachaData.BonusAssetCategoryArray[count] = rewardData.AssetCategoryId;
              masterDataManager.AnimationGachaData.IsOutBonusDecide[count] = bonus.IsDecide;
              count++;
            }
          }
        }
        masterDataManager.AnimationGachaData.BonusTimes = count;
      }
      masterDataManager.Instance.DumpTimer("################ SetGacha Start : OK4");
      masterDataManager.AnimationGachaData.isWaiting = false;
      yield break;
    }
    /// <summary>
    /// Same fade and cleanup as PlayGacha, then waits for the raid result images before it preloads
    /// and runs the monster subjugation take. isBonus is not read.
    /// </summary>
    public System.Collections.IEnumerator PlayGacha_Raid(int sceneId, bool isBonus, UnityEngine.GameObject screenObject, System.Action callback) {
      masterDataManager.Instance.stopwatch.Reset();
      masterDataManager.Instance.prevTotalTime = 0L;
      masterDataManager.Instance.stopwatch.Start();
      masterDataManager.Instance.DumpTimer("Gacha Start : OK1");
      masterDataManager.AnimationGachaData.sceneId = sceneId;
      masterDataManager.Instance.DumpTimer("Gacha Start : OK2");
      bool isBlack = false;
      RsGUIManager.CameraFadeBlackOut(UISupporter.TRANSISION_FADE_IN_NEED_TIME, delegate() {
        isBlack = true;
      }, false);
      while (!isBlack) {
        yield return null;
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK3");
      RsGUIManager.RemoveDialogAll(true, null, false);
      RsGUIManager.HideFace(false, UIFace.FACE_TYPE.Footer);
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
      RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
      screenObject.GetComponent<UIPanel>().alpha = 0f;
      // Waits for SetImageCard and SetImageItem to count their loads. Each result adds one, so
      // Times must match the number of results.
      while (masterDataManager.AnimationGachaData.loadedCounter < masterDataManager.AnimationGachaData.Times) {
        yield return null;
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK4");
      AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, 0);
      AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, null);
      while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA)) {
        yield return null;
      }
      masterDataManager.Instance.DumpTimer("Gacha Start : OK5");
      AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.MONSTERSUBJUGATION_GACHA, delegate {
        RsGUIManager.uiCamera.useMouse = true;
        RsGUIManager.uiCamera.useTouch = true;
        if (callback != null) {
          callback();
        }
      });
      yield break;
    }
    /// <summary>
    /// Fills AnimationGachaData for each result. Items take their rarity from ItemData and start an
    /// image load. Cards with data take rarity and the new flag and start a card load. Cards
    /// without data count as loaded at once. The loads run in the background, and loadedCounter
    /// rises once per result. MaxCardRare tracks cards only.
    /// </summary>
    public System.Collections.IEnumerator SetPlayGacha_Raid(System.Collections.Generic.List<uGachaCard> cardList, System.Collections.Generic.List<uGachaBonus> bonusList) {
      CardData.eCardRare maxCardRare = CardData.eCardRare.NONE;
      // IsOutCardNew is replaced with a ten-slot array before Clear runs.
      masterDataManager.AnimationGachaData.IsOutCardNew = new bool[10];
      masterDataManager.AnimationGachaData.Clear();
      LogHelper.Log("RaidGacha : masterDataManager.Instance.GachaPlay.hitCard.Count : " + cardList.Count);
      int i = 0;
      while (i < cardList.Count) {
        LogHelper.Log("RaidGacha : i : " + i);
        int extendRewardId = cardList[i].extendRewardId;
        ExtendRewardData reward = UISupporter.GetExtendRewardGachaData(extendRewardId);
        if (reward == null) {
          LogHelper.LogError("illigal extend_reward_m, no exist extendRewardId = " + extendRewardId);
        }
        int assetValue = reward.AssetValue;
        masterDataManager.AnimationGachaData.OutCardID[i] = assetValue;
        masterDataManager.AnimationGachaData.AssetCategoryArray[i] = reward.AssetCategoryId;
        masterDataManager.eAssetCategory assetCategoryId = reward.AssetCategoryId;
        if (assetCategoryId != masterDataManager.eAssetCategory.CARD) {
          LogHelper.Log("RaidGacha : ITEM");
          ItemData itemData = masterDataManager.Instance.GetItemData(assetValue);
          LogHelper.Log("RaidGacha : itemData.ItemSubCategory : " + itemData.ItemSubCategory);
          masterDataManager.AnimationGachaData.IsCardArray[i] = false;
          // Item rarity is cast into the card rarity enum so both kinds share one array.
          masterDataManager.AnimationGachaData.CardRarelityType[i] = (CardData.eCardRare)itemData.Rare;
          masterDataManager.AnimationGachaData.IsOutCardNew[i] = false;
          UISupporter.EzTimeline.SetImageItem(i, reward.AssetCategoryId, assetValue);
        } else {
          LogHelper.Log("RaidGacha : CARD");
          CardData cardData = masterDataManager.Instance.GetCardData(assetValue);
          if (cardData != null) {
            masterDataManager.AnimationGachaData.IsCardArray[i] = true;
            masterDataManager.AnimationGachaData.CardRarelityType[i] = cardData.Rare;
            LogHelper.Log("RaidGacha : cardData.Rare : " + cardData.Rare);
            masterDataManager.AnimationGachaData.IsOutCardNew[i] = ((0 >= cardList[i].newGetFlg) ? false : true);
            if (maxCardRare < cardData.Rare) {
              maxCardRare = cardData.Rare;
            }
            UISupporter.EzTimeline.SetImageCard(i, assetValue);
          } else {
            masterDataManager.AnimationGachaData.loadedCounter++;
          }
        }
        i++;
      }
      masterDataManager.AnimationGachaData.MaxCardRare = maxCardRare;
      yield break;
    }
    /// <summary>
    /// Counts the load even when no material arrives, so the raid wait can finish.
    /// </summary>
    private static void SetImageCard(int i, int assetValue) {
      AssetSupport.LoadAsync(null, masterDataManager.eAssetCategory.CARD, assetValue, null, null, delegate(UnityEngine.Material x) {
        if (x) {
          masterDataManager.AnimationGachaData.OutCardMaterial[i] = x;
        }
        masterDataManager.AnimationGachaData.loadedCounter++;
      }, 0, true);
    }
    /// <summary>
    /// Either callback may fire. The first non-null result adds one to loadedCounter, so an asset
    /// that returns both a texture and a material counts once.
    /// </summary>
    private static void SetImageItem(int i, masterDataManager.eAssetCategory AssetCategoryId, int assetValue) {
      bool counted = false;
      AssetSupport.LoadAsync(null, AssetCategoryId, assetValue, null, delegate(UnityEngine.Texture2D x) {
        if (x) {
          masterDataManager.AnimationGachaData.OutCardTexture[i] = x;
          if (!counted) {
            counted = true;
            masterDataManager.AnimationGachaData.loadedCounter++;
          }
        }
      }, delegate(UnityEngine.Material x) {
        if (x) {
          masterDataManager.AnimationGachaData.OutCardMaterial[i] = x;
          if (!counted) {
            counted = true;
            masterDataManager.AnimationGachaData.loadedCounter++;
          }
        }
      }, 0, true);
    }
    public delegate UnityEngine.Coroutine CallbackMovieFinish();
  }
  /// <summary>
  /// Helpers for label text and the raid banner; each does nothing when given a null label.
  /// </summary>
  public class UI {
    public UI() {
    }
    /// <summary>
    /// Shows the banner and loads the rare raid boss banner material into it. Hides the banner when
    /// no rare raid boss is in progress.
    /// </summary>
    public static void SetRaidBanner(UITexture textureRaidBanner) {
      if (textureRaidBanner == null) {
        return;
      }
      textureRaidBanner.gameObject.SetActive(true);
      uUserRaidbossList userRaidbossList = masterDataManager.Instance.UserRaidbossList;
      if (userRaidbossList != null && userRaidbossList.rareRaidbossProgressData != null) {
        RsSingleton<RsAssetManager>.Instance.LoadEventRaidBannerAsync(userRaidbossList.rareRaidbossProgressData.raidbossId, delegate(UnityEngine.Material x) {
          textureRaidBanner.material = x;
        });
      } else {
        textureRaidBanner.gameObject.SetActive(false);
      }
    }
    public static void SetLabel(UILabel label, string str) {
      if (label != null) {
        label.text = str;
      }
    }
    public static void SetLabelFormat(UILabel label, int num) {
      if (label != null) {
        label.text = UISupporter.GetGeneralString(num);
      }
    }
    public static void SetLabelSimple(UILabel label, string key) {
      if (label != null) {
        label.text = masterDataManager.Instance.MessageForKey(key);
      }
    }
  }
  /// <summary>
  /// 10000 is the redirectId that co_BannerOpen handles as the friend-request page.
  /// </summary>
  public enum SPECIAL_PAGE_ID {
    APPLY_FRIEND = 10000
  }
}
