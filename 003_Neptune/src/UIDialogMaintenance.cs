/*
 * Shows one shared maintenance dialog. ShowDialog requests the dialog only when none exists and
 * splits the message on '|' across up to five labels, using a built-in text when the message is
 * null or empty. Init finalizes any quest, exits animator stages, hides the battle-end shutter,
 * remembers the latest screen and raises the panel's sorting order. Reload asks the server for the
 * time. On success it removes the remembered screen (except raid top) and all dialogs, then opens
 * the reset screen. once_flg is set in Init and cleared after a successful reload.
 */
using System;
using System.Collections;
using Neptune.OAuth;
using UnityEngine;

public class UIDialogMaintenance : UIDialog
{
    /// <summary>
    /// CanvasのWidget
    /// </summary>
    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    public UILabel Label_Title = null;

    [SerializeField]
    public UILabel Label_SubTitle = null;

    [SerializeField]
    public UILabel Label_TimeTitle = null;

    [SerializeField]
    public UILabel Label_Time = null;

    [SerializeField]
    public UILabel Label_Message = null;

    [SerializeField]
    public UILabel Message1 = null;

    [SerializeField]
    public UILabel Message2 = null;

    [SerializeField]
    public UILabel Message3 = null;

    [HideInInspector]
    private GameObject ShutterObj = null;

    /// <summary>
    /// Static so that repeated ShowDialog calls reuse one dialog; OnHidden clears it.
    /// </summary>
    private static UIDialogMaintenance dialog = null;
    private UIScreen last;
    bool bAccessing = false;

    //test
    [SerializeField]
    private UILabel labelId;
    /// <summary>
    /// Seconds accumulated during a long press on LongPressTarget.
    /// </summary>
    float time = 0;

    private static bool once_flg = false;

    /// <summary>
    /// Returns true until Init runs, and true again after a successful reload clears once_flg.
    /// </summary>
    public static bool IsFirst()
    {
        return !once_flg;
    }

    /// <summary>
    /// メンテナンスダイアログを表示。
    /// </summary>
    /// <param name="message">|で別の内容。</param>
    /// <returns></returns>
    public static UIDialogMaintenance ShowDialog(string message = null)
    {
        if (null == dialog)
        {
            dialog = RsGUIManager.ReqDialog<UIDialogMaintenance>("UIDialogMaintenance", false);
        }

        if (String.IsNullOrEmpty(message))
        {
            message = "メンテナンス中です|";
            message += "メンテナンス終了までしばらくお待ちください|";
            message += "緊急メンテナンス終了予定時間|";
            message += "2015/7/27 27:00～29:00|";
            message += "※メンテナンス終了予定時間は\n\u3000変更になる場合がああります\n※メンテナンスに関する詳しい情報は\n\u3000公式サイトよりご確認ください";
        }
        // For example, "A|B|C" fills the title, subtitle and time title, leaving the time and
        // message labels unchanged; pieces after the fifth are ignored.
        string[] split = message.Split('|');

        if (split.Length > 0)
        {
            dialog.Label_Title.text = split[0];
        }

        if (split.Length > 1)
        {
            dialog.Label_SubTitle.text = split[1];
        }

        if (split.Length > 2)
        {
            dialog.Label_TimeTitle.text = split[2];
        }

        if (split.Length > 3)
        {
            dialog.Label_Time.text = split[3];
        }

        if (split.Length > 4)
        {
            dialog.Label_Message.text = split[4];
        }

        return dialog;
    }

    protected override IEnumerator Init()
    {
        LogHelper.Log("******** 00\n");
        LogHelper.Log("******** 01\n");
        RsSingleton<BattleManager>.Instance.FinalizeQuest(true);
        LogHelper.Log("******** 02\n");
        AnimatorManager.ExitAllStage();
        LogHelper.Log("******** 04\n");

        // The shutter is found by scene path, and it is only hidden here.
        ShutterObj = GameObject.Find("Animation/UIAnimationGVGBattleEndShutter");
        if (ShutterObj != null)
        {
            ShutterObj.SetActive(false);
        }

        LogHelper.Log("******** 05\n");
        // The screen remembered here is the one Reload later removes or keeps.
        last = RsGUIManager.LatestScreen;
        once_flg = true;

        APIAgent.Instance.HideConnectingIndicator();

        // A sorting order of 999 draws this panel above panels with lower orders.
        GetComponent<UIPanel>().sortingOrder = 999;
        LogHelper.Log("******** 06\n");
        yield break;
    }

    protected override void OnShow()
    {
    }

    protected override void OnShown()
    {
        LogHelper.Log("******** 07\n");
        // Removes every dialog except this one, then drops the fading barrier and fades the camera
        // in over 0.1 s.
        RsGUIManager.RemoveOtherDialogAll(this, true, null, false);
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Fading);

        RsGUIManager.CameraFadeBlackIn(0.1f, delegate ()
        {
        }, false);
    }

    /// <summary>
    /// 隠れた
    /// </summary>
    protected override void OnHidden()
    {
        base.OnHidden();

        dialog = null;
    }


    #region UI CALLBACK
    /// <summary>
    /// 再読込.
    /// </summary>
    private void OnClick_Reload()
    {
        this.ApiAccess();
    }
    #endregion

    void ApiAccess()
    {
        LogHelper.Log("******** 1\n");
        // bAccessing blocks a second request while one is in flight. Both callbacks clear it.
        if (this.bAccessing)
        {
            return;
        }

        this.bAccessing = true;
        LogHelper.Log("******** 2\n");
        APIRequestSystemGetTime request = new APIRequestSystemGetTime();
        APIAgent.Instance.Access<uTime>(request,
            delegate (uTime res)
            {
                // When the remembered screen was the quest battle, the quest is finalized again.
                // Otherwise a found shutter is hidden and destroyed.
                if (last.name.CompareTo("Quest/UIScreenQuestBattle") == 0)
                {
                    RsSingleton<BattleManager>.Instance.FinalizeQuest(true);
                }
                else if (ShutterObj != null)
                {
                    ShutterObj.SetActive(false);
                    GameObject.Destroy(ShutterObj);
                }
                bool bRaid = false;
                // On the raid top screen, screens are kept and only dialogs are removed before the
                // reset screen opens.
                if (last.name.CompareTo("Quest/UIScreenRaidTop") == 0)
                {
                    bRaid = true;
                }

                this.bAccessing = false;

                if (!bRaid)
                {
                    RsGUIManager.RemoveScreen(false, last, false);
                }
                RsGUIManager.RemoveDialogAll(true, null, false);
                LogHelper.Log("******** 3\n");
                // The reset screen is requested synchronously, so it exists before the other
                // screens are removed against it.
                UIScreenReset reset = RsGUIManager.ReqScreenSync<UIScreenReset>("UIScreenReset", true, false);

                if (!bRaid)
                {
                    RsGUIManager.RemoveOtherScreen(false, reset, false);
                }

                once_flg = false;

            },
            delegate (APIError error)
            {
                LogHelper.Log("******** 4\n");
                this.bAccessing = false;
            });

        LogHelper.Log("******** 5\n");
    }


    #region UI CALLBACK(補足情報ボタン系)

    /// <summary>
    /// ロビィボタン.
    /// </summary>
    private void OnClick_Lobi()
    {
        Application.OpenURL("http://official-site.example");
    }

    /// <summary>
    /// ゲームギフトボタン.
    /// </summary>
    private void OnClick_GameGift()
    {
        Application.OpenURL("http://official-site.example");
    }

    /// <summary>
    /// ウィキボタン.
    /// </summary>
    private void OnClick_Wiki()
    {
        Application.OpenURL("http://game-wiki.example/");
    }

    /// <summary>
    /// 公式サイト.
    /// </summary>
    private void OnClick_OfficialSite()
    {
        Application.OpenURL("http://official-site.example");
    }

    private void OnClick_Inquiry()
    {
        // CD-087対応
        // 問合せ先URLを取得するくん.
        APIRequestSystemGetCompassUrl request = new APIRequestSystemGetCompassUrl();
        APIAgent.Instance.Access<uCompassUrl>(request,
            delegate (uCompassUrl res)
            {
                // The browser opens only when the response's compassUrl is not null.
                if (res.compassUrl != null)
                {
                    Application.OpenURL(masterDataManager.Instance.CompassUrl.compassUrl);
                }

            },
            delegate (APIError error)
            {
            }, null, true);
    }
    #endregion


    #region テスト
    //長押して10秒
    void OnEnable()
    {
        // Hooks the EasyTouch events used by the long press that reveals the user id.
        EasyTouch.On_TouchStart += On_TouchStart;
        EasyTouch.On_TouchDown += On_TouchDown;
        EasyTouch.On_TouchUp += On_TouchUp;
    }

    void On_TouchStart(Gesture gesture)
    {
        // A new touch starts the timer from zero.
        time = 0;
    }

    void On_TouchDown(Gesture gesture)
    {
        // Only a press on the object named LongPressTarget counts. Once more than 10 seconds of
        // frame time have accumulated, the id is shown again on every later frame until release.
        if (gesture.pickedObject != null && gesture.pickedObject.name == "LongPressTarget")
        {
            time += Time.deltaTime;
            if (time > 10)
            {
                ViewUserId();
            }
        }
    }

    void On_TouchUp(Gesture gesture)
    {
        // Releasing resets the timer, so the 10 seconds must be held in one press.
        time = 0;
    }


    void ViewUserId()
    {
        labelId.text = NpOAuth.Instance.UserId.ToString();
    }
    #endregion テスト
}
