/*
 * Shows a notice dialog in one of five modes that a Boot call picks before the dialog initializes:
 * a story movie, a tap-to-close message, a self-closing message, or one of two league-info panels.
 * Each Boot variant stores its inputs and hides the touch object. Init then either sends a hidden
 * story-talk read request or builds a league-info part as a child. OnShown builds the movie or
 * message part. The parts call back either to OnShowTouchObject, which reveals the touch object,
 * or to OnClick_BackButton, which runs the stored callback and then the base close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogNotice : UIDialog
{
  /// <summary>
  /// Run by OnClick_BackButton before the base close. BootForTalkName also calls the caller's
  /// callback directly when no talk matches, without storing it.
  /// </summary>
  private Action callback;
  private UIDialogNotice.TYPE type;
  private int id;
  private string message;
  private string messageHead;
  private string messageMain;
  private string messageSub;
  private int toggleValue;
  [SerializeField]
  private UIButtonTween touchObject;
  private UIPartsNoticeNoLeagueInfo partsNoticeNoLeagueInfo;
  private UIPartsNoticeChangeLeagueInfo partsNoticeChangeLeagueInfo;
  private string userName;
  private string beforeLeagueName;
  private string afterLeagueName;
  /// <summary>
  /// Zero means no talk was chosen by name, so Init resolves the talk from id through
  /// GetStoryTalkId instead.
  /// </summary>
  private int storyTalkId;
  /// <summary>
  /// Init sets this to true. It goes false only while a MOVIE read request is in flight, and the
  /// error handler sets it back to true.
  /// </summary>
  private bool isAPIAccessFinish;
  private UIPartsNotice partsNotice;

  /// <summary>
  /// Every Boot variant ends up here, so the touch object stays hidden until a part calls
  /// OnShowTouchObject.
  /// </summary>
  private void BootCommon()
  {
    UISupporter.SetEnableButtonTweenShowHide(this.touchObject, false);
  }

  public void Boot(UIDialogNotice.TYPE type, int id, Action callback)
  {
    this.callback = callback;
    this.id = id;
    this.type = type;
    // Clears any talk id left by an earlier BootForTalkName, so Init falls back to the numeric id.
    this.storyTalkId = 0;
    this.BootCommon();
  }

  public void BootForTalkName(UIDialogNotice.TYPE type, string talkName, Action callback)
  {
    // If the master list is missing or no entry has exactly this TalkName, the callback runs at
    // once and no field changes.
    List<StoryTalkData> masterStoryTalkDataList = masterDataManager.Instance.MasterStoryTalkDataList;
    if (masterStoryTalkDataList == null)
    {
      if (callback != null)
        callback();
    }
    else
    {
      StoryTalkData storyTalkData = masterStoryTalkDataList.Find((Predicate<StoryTalkData>) (x => x.TalkName == talkName));
      if (storyTalkData == null)
      {
        if (callback != null)
          callback();
      }
      else
      {
        this.callback = callback;
        this.type = type;
        this.storyTalkId = storyTalkData.StoryTalkId;
        this.BootCommon();
      }
    }
  }

  public void Boot(UIDialogNotice.TYPE type, string message, Action callback, int toggleValue = 0)
  {
    this.callback = callback;
    this.message = message;
    // Nulling the three part strings keeps single-message mode apart from BootMix, which uses them
    // instead of message.
    this.messageHead = (string) null;
    this.messageMain = (string) null;
    this.messageSub = (string) null;
    this.type = type;
    this.toggleValue = toggleValue;
    this.BootCommon();
  }

  public void BootMix(string messageHead, string messageMain, string messageSub, Action callback)
  {
    this.callback = callback;
    this.message = (string) null;
    this.messageHead = messageHead;
    this.messageMain = messageMain;
    this.messageSub = messageSub;
    // BootMix always uses MESSAGE_AUTO with toggle value 2; OnShown passes both to
    // CreateForMessage along with the head, main and sub strings.
    this.type = UIDialogNotice.TYPE.MESSAGE_AUTO;
    this.toggleValue = 2;
    this.BootCommon();
  }

  public void BootNoLeagueInfo(Action callback)
  {
    this.type = UIDialogNotice.TYPE.NO_LEAGUE_INFO;
    this.BootCommon();
    this.callback = callback;
  }

  public void BootChangeLeagueInfo(string userName, string beforeLeagueName, string afterLeagueName, Action callback)
  {
    this.userName = userName;
    this.beforeLeagueName = beforeLeagueName;
    this.afterLeagueName = afterLeagueName;
    this.type = UIDialogNotice.TYPE.CHANGE_LEAGUE_INFO;
    this.BootCommon();
    this.callback = callback;
  }

  /// <summary>
  /// Finishes in one frame; its only work depends on type, and the MESSAGE types need nothing here.
  /// </summary>
  protected override IEnumerator Init()
  {
    UIDialogNotice uiDialogNotice = this;
    uiDialogNotice.isAPIAccessFinish = true;
    switch (uiDialogNotice.type)
    {
      case UIDialogNotice.TYPE.MOVIE:
        int talkId = uiDialogNotice.storyTalkId;
        // Example: after Boot(MOVIE, 12, cb), storyTalkId is 0, so the talk is looked up by id 12.
        // A result of -1 (no match, or an always-shown talk) sends no request.
        if (talkId == 0)
          talkId = uiDialogNotice.GetStoryTalkId(uiDialogNotice.id);
        if (talkId > 0)
        {
          uiDialogNotice.isAPIAccessFinish = false;
          APIRequestStoryTalkRead request = new APIRequestStoryTalkRead();
          request.storyTalkId = new List<int>();
          request.storyTalkId.Add(talkId);
          // The request goes out hidden, with an empty success handler; only the error handler
          // touches the flag.
          APIAgent.Instance.AccessHidden<APIResponseBase>((APIRequestBase) request, (APIAccessBase.SuccessCallback<APIResponseBase>) (res => {}), (APIAccessBase.ErrorCallback) (e => { uiDialogNotice.isAPIAccessFinish = true; }));
        }
        break;
      case UIDialogNotice.TYPE.MESSAGE:
      case UIDialogNotice.TYPE.MESSAGE_AUTO:
        break;
      case UIDialogNotice.TYPE.NO_LEAGUE_INFO:
        // The part is created under this dialog's object and gets OnShowTouchObject, so the part
        // itself decides when the touch object appears.
        UIPartsNoticeNoLeagueInfo noLeagueInfo = RsGUIManager.CreateUI<UIPartsNoticeNoLeagueInfo>("Notice/UIPartsNoticeNoLeagueInfo", uiDialogNotice.gameObject, true);
        noLeagueInfo.Boot(new Action(uiDialogNotice.OnShowTouchObject));
        uiDialogNotice.partsNoticeNoLeagueInfo = noLeagueInfo;
        break;
      case UIDialogNotice.TYPE.CHANGE_LEAGUE_INFO:
        UIPartsNoticeChangeLeagueInfo changeLeagueInfo = RsGUIManager.CreateUI<UIPartsNoticeChangeLeagueInfo>("Notice/UIPartsNoticeChangeLeagueInfo", uiDialogNotice.gameObject, true);
        changeLeagueInfo.Boot(uiDialogNotice.userName, uiDialogNotice.beforeLeagueName, uiDialogNotice.afterLeagueName, new Action(uiDialogNotice.OnShowTouchObject));
        uiDialogNotice.partsNoticeChangeLeagueInfo = changeLeagueInfo;
        break;
    }
    yield break;
  }

  private void OnShowTouchObject()
  {
    UISupporter.SetEnableButtonTweenShowHide(this.touchObject, true);
  }

  /// <summary>
  /// Scans the master list in order and stops at the first entry that matches. An entry matches
  /// when the first comma-separated field of TalkName parses to id, or when the whole name parses
  /// to id. Example: id 12 matches "12,3" by the first test and "12" by both. A matching entry with
  /// AlwaysFlg above 0 returns -1 at once, even if a later entry would also match.
  /// </summary>
  private int GetStoryTalkId(int id)
  {
    foreach (StoryTalkData masterStoryTalkData in masterDataManager.Instance.MasterStoryTalkDataList)
    {
      string[] parts = masterStoryTalkData.TalkName.Split(',');
      int length = parts.Length;
      int firstId = 0;
      // Split always gives at least one element, so reading parts[0] here is in range.
      LogHelper.Log((object) ("devuser_log @@@@@ talk : " + parts[0]));
      if (length > 0 && int.TryParse(parts[0], out firstId) && firstId == id)
        return masterStoryTalkData.AlwaysFlg <= 0 ? masterStoryTalkData.StoryTalkId : -1;
      int talkNumber;
      if (int.TryParse(masterStoryTalkData.TalkName, out talkNumber) && talkNumber == id)
        return masterStoryTalkData.AlwaysFlg <= 0 ? masterStoryTalkData.StoryTalkId : -1;
    }
    return -1;
  }

  /// <summary>
  /// MOVIE and MESSAGE_AUTO parts close the dialog through OnClick_BackButton. MESSAGE only reveals
  /// the touch object and waits for a tap. The league types do nothing here because Init already
  /// built their parts.
  /// </summary>
  protected override void OnShown()
  {
    base.OnShown();
    switch (this.type)
    {
      case UIDialogNotice.TYPE.MOVIE:
        UIPartsNotice.CreateForMovie(this.gameObject, new Action(((UIDialog) this).OnClick_BackButton));
        break;
      case UIDialogNotice.TYPE.MESSAGE:
        this.partsNotice = UIPartsNotice.CreateForMessage(this.gameObject, this.message, new Action(this.OnShowTouchObject), this.toggleValue, true, (string) null, (string) null, (string) null);
        break;
      case UIDialogNotice.TYPE.MESSAGE_AUTO:
        this.partsNotice = UIPartsNotice.CreateForMessage(this.gameObject, this.message, new Action(((UIDialog) this).OnClick_BackButton), this.toggleValue, false, this.messageHead, this.messageMain, this.messageSub);
        break;
    }
  }

  public override void OnClick_BackButton()
  {
    // The callback runs before the base close, so it sees the dialog still open.
    if (this.callback != null)
      this.callback();
    base.OnClick_BackButton();
  }

  /// <summary>
  /// Hides the touch object first so further taps are ignored. It then lets the active part finish
  /// with OnClick_BackButton as its completion action. For MOVIE and MESSAGE_AUTO, only the hide
  /// happens.
  /// </summary>
  private void OnClick_Callback()
  {
    UISupporter.SetEnableButtonTweenShowHide(this.touchObject, false);
    switch (this.type)
    {
      case UIDialogNotice.TYPE.MESSAGE:
        RsUtil.StartCoroutineSafe((MonoBehaviour) this, this.partsNotice.Fadeout(new Action(((UIDialog) this).OnClick_BackButton)));
        break;
      case UIDialogNotice.TYPE.NO_LEAGUE_INFO:
        this.partsNoticeNoLeagueInfo.Finish(new Action(((UIDialog) this).OnClick_BackButton));
        break;
      case UIDialogNotice.TYPE.CHANGE_LEAGUE_INFO:
        this.partsNoticeChangeLeagueInfo.Finish(new Action(((UIDialog) this).OnClick_BackButton));
        break;
    }
  }

  public enum TYPE
  {
    MOVIE,
    MESSAGE,
    MESSAGE_AUTO,
    NO_LEAGUE_INFO,
    CHANGE_LEAGUE_INFO,
  }
}
