/*
 * Builds the member-search condition screen from masterDataManager.guildWork.memberSearchCond.
 * Five popups are filled and set to the stored indices, then the player's choices and the user
 * code are written back before the member search-result dialog opens. Because the condition object
 * is kept on guildWork, the last choices come back when the screen reopens. Init starts
 * UISupporter auto-play, and the coroutine started from OnShown ends it after the sub-tutorial
 * check and the fade-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network;

/// <summary>
/// ギルド情報：メンバー検索を行う
/// </summary>
public class UIDialogGuildInfoSearchMember : UIDialog
{
    #region members
    [SerializeField]
    UICanvasWidgetBase canvasAnim = null;

    [SerializeField]
    UICustomPopupList Popup_GvgPace;        //ギルド戦の進行度
    [SerializeField]
    UICustomPopupList Popup_EventPace;      //イベントの進行度
    [SerializeField]
    UICustomPopupList Popup_StatusRange;    //戦闘力
    [SerializeField]
    UICustomPopupList Popup_IsIndependent;  //ギルド所属状態
    [SerializeField]
    UICustomPopupList Popup_PlayTime;  //希望バトル時間

    [SerializeField]
    UIInput Input_UserCode;					//ユーザーコード

    #endregion


    #region mono methods
    protected override IEnumerator Init()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        canvasAnim.CanvasIn();

        // Shared condition object: Init only reads it, and OnClick_memberSearch overwrites it.
        MemberSearchCond _cond = masterDataManager.guildWork.memberSearchCond;

        //ギルド戦の進行度
        {
            //ボタン作成
            Popup_GvgPace.dialogTitle = "ギルドバトル";
            // SetItems runs before valueIndex so the stored index selects from these items. The
            // index is stored and read back unchanged, so its meaning depends on the item order
            // GetConst returns.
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

        //戦闘力
        {
            //ボタン作成
            Popup_StatusRange.dialogTitle = "戦闘力";
            Popup_StatusRange.SetItems(GuildConst.GetConst(typeof(GuildConst.ePowerRange), "指定なし"));

            //初期化
            Popup_StatusRange.valueIndex = _cond.statusRange;
        }

        //ギルド所属状態
        {
            //ボタン作成
            Popup_IsIndependent.dialogTitle = "ギルド所属状態";
            Popup_IsIndependent.SetItems(GuildConst.GetConst(typeof(GuildConst.eIsIndependent), "指定なし"));

            //初期化
            Popup_IsIndependent.valueIndex = _cond.isIndependent;
        }

        //希望バトル時間
        {
            //ボタン作成
            Popup_PlayTime.dialogTitle = "希望バトル時間";
            Popup_PlayTime.SetItems(GuildConst.GetConst(typeof(GuildConst.ePlayTime), "指定なし"));

            //初期化
            Popup_PlayTime.valueIndex = _cond.playTime;
        }

        yield break;
    }
    protected override void OnShown()
    {
        base.OnShown();

        // The auto-play started in Init is finished only at the end of this coroutine.
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    IEnumerator StartInitAnim()
    {
        // The tutorial talk is set up before the fade-in, and auto-play ends one frame after the
        // fade-in completes.
        checkSubTutorial();   // サブチュートリアル確認＆起動

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));

        yield return null;

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    void checkSubTutorial()
    {
        // Runs the member-search sub tutorial only when the tutorial manager reports that it
        // should boot. When its talk ends, the end of the tutorial is reported with an empty
        // completion callback.
        if (RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_SEARCH_MEMBER) == true)
        {
            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
            RsSingleton<TalkManager>.Instance.SetEventData(this.gameObject.transform, "evt_talk_tutorial_001");

            RsSingleton<TalkManager>.Instance.StartTalk("TALK_SUB_GUILD_INFO_SEARCH_MEMBER",
                                                        (int x) => {
                                                            RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(
                                                                                TutorialManager.SUB_TUTORIAL_ID.GUILD_INFO_SEARCH_MEMBER,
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
    void OnClick_memberSearch()
    {
        //メンバー検索用情報に設定する
        MemberSearchCond _cond = masterDataManager.guildWork.memberSearchCond;
        // Clear runs first, then every field is copied from the controls, so conditions left over
        // from an earlier search are replaced.
        _cond.Clear();

        _cond.gvgPace           = Popup_GvgPace.valueIndex;         //ギルド戦の進行度
        _cond.eventPace         = Popup_EventPace.valueIndex;       //イベントの進行度
        _cond.statusRange       = Popup_StatusRange.valueIndex;     //戦闘力
        _cond.isIndependent     = Popup_IsIndependent.valueIndex;   //ギルド所属状態
        _cond.playTime          = Popup_PlayTime.valueIndex;
        // The user code is copied from the input exactly as typed.
        _cond.userCode          = Input_UserCode.value;             //ユーザーコード

        // The search type is set on the shared condition before the result dialog is requested,
        // and IsRookieSearch is set to false on the returned dialog right after.
        _cond.memberSearchType = GuildWork.MemberSearchType.NARROR;

        //ダイアログを開く
        UIDialogGuildMemberSearchResult open =
            RsGUIManager.ReqDialog<UIDialogGuildMemberSearchResult>("Guild/UIDialogGuildMemberSearchResult", true);
        open.IsRookieSearch = false;
    }

    #endregion
}
