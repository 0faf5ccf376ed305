/*
 * Builds the guild-search condition screen from the conditions last stored in
 * masterDataManager.guildWork.guildSearchCond. The player edits them with popups, two toggles and
 * a name field, and they are written back before the search-result dialog opens. Because the
 * condition object lives on guildWork, the values chosen here come back the next time the dialog
 * opens. Init starts UISupporter auto-play, and the coroutine started from OnShown finishes it
 * after the fade-in, so the two calls stay paired. A collapsible detail section is animated with
 * two iTween tweens, and Table_Main is enabled only for the length of that animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network;

/// <summary>
/// ギルド情報：ギルド検索を行う
/// </summary>
public class UIDialogGuildInfoSearchGuild : UIDialog
{
    #region members
    [SerializeField]
    UICanvasWidgetBase canvasAnim = null;

    [SerializeField]
    UICustomPopupList Popup_AutoAccept;     //募集方法
    [SerializeField]
    UICustomPopupList Popup_LeagueList;     //リーグ
    [SerializeField]
    UICustomPopupList Popup_BattleStartTime;     //バトル開催時間
    [SerializeField]
    UICustomPopupList Popup_Strength;       //募集メンバー
    [SerializeField]
    UICustomPopupList Popup_GvgPace;        //ギルド戦の進行度
    [SerializeField]
    UICustomPopupList Popup_EventPace;      //イベントの進行度
    [SerializeField]
    UICustomPopupList Popup_ChatPace;      //会話の進行度

    [SerializeField]
    UIInput Input_GuildName;				//ギルド名


    [Header("New UX Ver.")]
    [SerializeField]
    UIAutoTable Table_Main;

    [SerializeField]
    UICompositeToggle Toggle_EmptySeat;  //空席ありギルドのみ

    [SerializeField]
    UICompositeToggle Toggle_WelcomeRookie;  //ルーキー歓迎

    [SerializeField]
    UICompositeToggle Toggle_Arrow;      //矢印更新用

    [SerializeField]
    GameObject Go_Detail;   //詳細項目監視用ゲームオブジェクト
    [SerializeField]
    UIPanel Panel_Detail;   //詳細項目監視用パネル

    #endregion


    #region mono methods
    protected override IEnumerator Init()
    {
        // Paired with FinishAutoPlay at the end of StartInitAnim, which only runs after OnShown.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        canvasAnim.CanvasIn();

        GuildSearchCond _cond = masterDataManager.guildWork.guildSearchCond;

        //募集方法
        {
            //ボタン作成
            Popup_AutoAccept.dialogTitle = "募集方法";
            // Every popup here follows the same order: title, then SetItems, then valueIndex, so
            // the stored index selects from the new list. This popup is passed null where the
            // others pass 指定なし.
            Popup_AutoAccept.SetItems(GuildConst.GetConst(typeof(GuildConst.eAutoAccept), null));

            //初期化
            Popup_AutoAccept.valueIndex = _cond.autoAccept;
        }

        //リーグ絞込
        {
            //ボタン作成
            Popup_LeagueList.dialogTitle = "Gランク";
            // The stored guildLeagueId is used directly as the popup index, so it must match a
            // position in the list GetGRank returns.
            Popup_LeagueList.SetItems(GuildConst.GetGRank("指定なし"));

            //初期化
            Popup_LeagueList.valueIndex = _cond.guildLeagueId;
        }

        //バトル開催時間
        {
            //ボタン作成
            Popup_BattleStartTime.dialogTitle = "バトル開催時間";
            Popup_BattleStartTime.SetItems(GuildConst.GetBattleStartTime("指定なし"));

            //初期化
            Popup_BattleStartTime.valueIndex = _cond.battleStartTime;
        }

        {
            //初期化
            Toggle_EmptySeat.booleanValue = _cond.emptySeat == 1 ? true : false;
        }

        {
            //初期化
            Toggle_WelcomeRookie.booleanValue = _cond.welcomoRookie == 1 ? true : false;
        }

        //募集メンバー
        {
            //ボタン作成
            Popup_Strength.dialogTitle = "募集メンバー";
            Popup_Strength.SetItems(GuildConst.GetConst(typeof(GuildConst.eStrength), "指定なし"));

            //初期化
            Popup_Strength.valueIndex = _cond.strength;
        }

        //ギルド戦の進行度
        {
            //ボタン作成
            Popup_GvgPace.dialogTitle = "ギルドバトル";
            Popup_GvgPace.SetItems(GuildConst.GetConst(typeof(GuildConst.eGvgPace), "指定なし"));

            //初期化
            Popup_GvgPace.valueIndex = _cond.gvgPace;
        }

        //イベントの進行度
        {
            //ボタン作成
            Popup_EventPace.dialogTitle = "イベント";
            Popup_EventPace.SetItems(GuildConst.GetConst(typeof(GuildConst.eEventPace), "指定なし"));

            //初期化
            Popup_EventPace.valueIndex = _cond.eventPace;
        }

        //会話の進行度
        {
            //ボタン作成
            Popup_ChatPace.dialogTitle = "会話";
            Popup_ChatPace.SetItems(GuildConst.GetConst(typeof(GuildConst.eChatPace), "指定なし"));

            //初期化
            Popup_ChatPace.valueIndex = _cond.chatPace;
        }

        // The table starts disabled. co_WaitTween enables it only while the detail section
        // animates, and OnUpdateAlpha repositions it during that time.
        Table_Main.enabled = false;

        yield break;
    }
    protected override void OnShown()
    {
        base.OnShown();

        // The intro runs as a coroutine after the dialog is shown, so the tutorial check, fade-in
        // and end of auto-play happen in that order.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    IEnumerator StartInitAnim()
    {
        // Called before the fade-in starts, so any tutorial talk is set up while the canvas is
        // still fading in.
        checkSubTutorial();   // サブチュートリアル確認＆起動

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

        // Waits one extra frame after the fade-in finishes before ending auto-play.
        yield return null;

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    void checkSubTutorial()
    {
        // The talk runs only when the tutorial manager says this sub tutorial should boot;
        // otherwise the screen opens with no talk.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_SEARCH_GUILD) == true)
        {
            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
            // Talk state is reset and bound to this dialog's transform with the given event key
            // before StartTalk is called.
            RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_INFO_SEARCH_GUILD",
                                                        (int x) => {
                                                            // When the talk ends, the end of the sub tutorial is
                                                            // reported with an empty completion callback, so
                                                            // nothing on this screen reacts to it.
                                                            RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(
                                                                                TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_SEARCH_GUILD,
                                                                                () => 
                                                                                {
                                                                                    // コールバックは無い                                                                                                
                                                                                },
                                                                                false);
                                                        },
                                                        TalkCommand.POSITION.LOBBY,
                                                        TalkManager.REMAIN_TYPE.RESET,
                                                        true);
        }

    }


    #endregion

    #region events
    /// <summary>
    /// これで検索するボタン
    /// </summary>
    void OnClick_Search()
    {
        //ギルド検索用情報に設定する
        GuildSearchCond _cond = masterDataManager.guildWork.guildSearchCond;
        // Clear runs first so every field is rewritten from the current controls. Toggles are
        // stored as 1 or 0, matching the == 1 test Init uses to restore them.
        _cond.Clear();

        _cond.autoAccept        = Popup_AutoAccept.valueIndex;      //募集方法
        _cond.guildLeagueId     = Popup_LeagueList.valueIndex;      //リーグ絞込
        _cond.battleStartTime   = Popup_BattleStartTime.valueIndex; //開催時間
        _cond.emptySeat         = Toggle_EmptySeat.booleanValue?1:0;
        _cond.welcomoRookie     = Toggle_WelcomeRookie.booleanValue?1:0;
        _cond.strength          = Popup_Strength.valueIndex;        //募集メンバー
        _cond.gvgPace           = Popup_GvgPace.valueIndex;         //ギルド戦の進行度
        _cond.eventPace         = Popup_EventPace.valueIndex;       //イベントの進行度
        _cond.chatPace          = Popup_ChatPace.valueIndex;        //会話の進行度
        // The name field's current value is stored as is. Any correction comes from
        // OnChangeSearchGuildName having rewritten the field earlier.
        _cond.guildName         = Input_GuildName.value;        //ギルド名

        // The search type and the cleared isRecommendSearch flag are set on the shared guildWork
        // before the result dialog is requested, so both are already in place when the dialog is
        // created.
        _cond.guildSearchType = GuildWork.GuildSearchType.NARROR;
        masterDataManager.guildWork.isRecommendSearch = false;  //おすすめギルドから遷移したフラグをOFFにする

        //ダイアログを開く
        UIDialogGuildSearchResult open =
            RsGUIManager.ReqDialog<UIDialogGuildSearchResult>("Guild/UIDialogGuildSearchResult", true);
        open.IsNewGuild = false;
    }

    /// <summary>
    /// ギルド名の入力完了時
    /// </summary>
    public void OnChangeSearchGuildName()
    {
        LogHelper.Log("OnChangeSearchGuildName = " + Input_GuildName.value);

        string guildName = Input_GuildName.value;

        //特殊文字チェック
        guildName = InputMessageController.CorrectUserInputSingleLine(guildName);

        // The corrected text is written back into the field, so the input shows the cleaned name
        // and OnClick_Search later reads it.
        Input_GuildName.value = guildName;
    }

    /// <summary>
    /// ポップアップ変更イベント
    /// </summary>
    /// <param name="_v"></param>
    void OnValueChange_Custom(UICustomPopupList _v)
    {
    }

    /// <summary>
    /// 複合トグルが選択された時
    /// </summary>
    /// <param name="_v"></param>
    void Toggle_Composite(UICompositeToggle _v)
    {
        // Flips whichever composite toggle is passed in, so one handler can serve any of them.
        _v.booleanValue = !_v.booleanValue;
    }

    //空席ありギルドのみ
    void OnClick_ButtonEmptySeat()
    {
        Toggle_EmptySeat.booleanValue = !Toggle_EmptySeat.booleanValue;
    }

    //ルーキー歓迎
    void OnClick_ButtonWelcomeRookie()
    {
        Toggle_WelcomeRookie.booleanValue = !Toggle_WelcomeRookie.booleanValue;
    }

    //詳細項目開閉
    void OnClick_ButtonScaleFolder()
    {
        // Toggle_Arrow doubles as the open/closed state of the detail section. True means open:
        // scale y and alpha both animate from 0.01 up to 1. False runs the same pair in reverse.
        Toggle_Arrow.booleanValue = !Toggle_Arrow.booleanValue;

        if(Toggle_Arrow.booleanValue)
        {
            //アニメーション
            StartScaleTween(0.01f, 1f);

            //アニメーション
            StartAlphaTween(0.01f, 1f);
        }
        else
        {
            //アニメーション
            StartScaleTween(1f, 0.01f);

            //アニメーション
            StartAlphaTween(1f, 0.01f);
        }

        // Started after both tweens so that Table_Main stays enabled through their 0.3 s duration.
        RsUtil.StartCoroutineSafe(this, co_WaitTween());
    }

    IEnumerator co_WaitTween()
    {
        Table_Main.enabled = true;
        // 0.31 s covers the 0.3 s tweens with a small margin. The extra frame lets the last alpha
        // update and reposition apply before the table is disabled again.
        yield return new WaitForSeconds(0.31f);
        yield return null;
        Table_Main.enabled = false;
    }

    void StartScaleTween(float _from, float _to)
    {
        // The start scale is set directly, so the tween always begins from _from even if an
        // earlier tween stopped halfway.
        Go_Detail.transform.localScale = new Vector3(1f, _from,1f);
        string _tweenName = "ScaleTo__" + Go_Detail.name;
        // Any running tween with the same name is stopped first, so rapid clicks replace the
        // animation instead of stacking two ScaleTo tweens on Go_Detail.
        iTween.StopByName(Go_Detail, _tweenName);
        iTween.ScaleTo(Go_Detail,iTween.Hash("name",_tweenName,
                                            "y",_to,
                                            "time",0.3f));
    }

    void StartAlphaTween(float _from, float _to)
    {
        Panel_Detail.alpha = _from;
        string _tweenName = "ValueTo__" + Panel_Detail.name;
        // The alpha tween lives on this dialog's GameObject because iTween sends the onupdate
        // message to the tween's target. Stopping by the same name on that same object keeps
        // repeated clicks from running two alpha tweens at once.
        iTween.StopByName(this.gameObject, _tweenName);
        iTween.ValueTo(this.gameObject,
                       iTween.Hash( "name",_tweenName,
                                    "from",_from,
                                    "to",_to,
                                    "time",0.3f,
                                    "onupdate", "OnUpdateAlpha"));
    }

    /// <summary>
    /// iTween reaches this method by the name given as onupdate, so renaming it breaks the alpha
    /// animation. Calling Reposition on each step lays the table out again as the detail panel
    /// scales and fades.
    /// </summary>
    private void OnUpdateAlpha(float _a)
    {
        Panel_Detail.alpha = _a;

        Table_Main.Reposition();
    }

    #endregion
}
