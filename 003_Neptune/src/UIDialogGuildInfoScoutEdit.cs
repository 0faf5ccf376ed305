/*
 * Loads the current player's recruit settings and profile from the server, shows them as three
 * popups, a comment label and a profile summary, and sends edited values back. Init sends both
 * requests in one batched access and, if no recruit data arrives, calls InitFailed and stops. The
 * comment travels through masterDataManager.guildWork.Comment: it is handed to the comment dialog
 * and read back when that dialog ends, and saving reads it from there rather than from the label.
 * A successful save fades the canvas out, runs the back-button handler and shows a confirmation
 * message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Network;

/// <summary>
/// ギルド情報：スカウトされやすい設定を行う
/// </summary>
public class UIDialogGuildInfoScoutEdit : UIDialog
{
    #region members
    [SerializeField]
    UICanvasWidgetBase canvasAnim = null;

    [SerializeField]
    UICustomPopupList Popup_GvgPace;	//ギルド戦の進行度
    [SerializeField]
    UICustomPopupList Popup_EventPace;	//イベントの進行度
    [SerializeField]
    UICustomPopupList Popup_PlayTime;	//希望バトル時間

    [SerializeField]
    UILabel Label_Comment;				//ひとこと

    [SerializeField]
    UIViewUserProfileSummary userSummary;	//ユーザ情報ビューア(共通)

    uTeamUserRecruitData recruitData;
    List<GuildbattleTimeData> guildbattleTimeList;

    /// <summary>
    /// Raw comment text. The label shows a display-corrected copy, so this field keeps the original
    /// for passing back through guildWork.Comment.
    /// </summary>
    string m_commentText = string.Empty;	//ひとこと
    #endregion


    #region mono methods
    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();

        // Set only by the success callback. It stays null when the access fails or the response
        // has no recruit data, and the check after the access uses that to abort.
        uTeamUserRecruitData recruitData = null;

        APIAccessBase.SuccessCallback<uTeamUserRecruit> OnSuccess = (res) =>
        {
            recruitData = res.userRecruitData;
        };

        APIAccessBase.ErrorCallback OnError = (e) =>
        {
        };

        // Both requests go out in one Access call, so the dialog waits once for the recruit
        // settings and the profile together. Both target the logged-in player's own user id.
        List<APIRequestBase> requestList = new List<APIRequestBase>();

        {
            APIRequestTeamUserRecruit request = new APIRequestTeamUserRecruit();
                
            request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

            requestList.Add(request);
        }

        {
            APIRequestUserProfile request = new APIRequestUserProfile();
            request.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            requestList.Add(request);
        }

        yield return APIAgent.Instance.Access(requestList, OnSuccess, OnError,
                        false, false, false, false);

        if (recruitData == null)
        {
            InitFailed();
            yield break;
        }

        //ギルド戦の進行度
        {
            //ボタン作成
            Popup_GvgPace.dialogTitle = "ギルドバトル";
            Popup_GvgPace.SetItems(GuildConst.GetConst(typeof(GuildConst.eGvgPace), "未設定"));
            // The stored number is used directly as the popup index, and the same index is later
            // sent back as searchField_1. The item order that GetConst returns therefore fixes
            // what each value means.
            Popup_GvgPace.valueIndex = recruitData.gvgPace;
        }

        //イベントの進行度
        {
            //ボタン作成
            Popup_EventPace.dialogTitle = "イベント";
            Popup_EventPace.SetItems(GuildConst.GetConst(typeof(GuildConst.eEventPace), "未設定"));
            Popup_EventPace.valueIndex = recruitData.eventPace;
        }

        //希望バトル時間
        {
            //ボタン作成
            Popup_PlayTime.dialogTitle = "希望バトル時間";
            Popup_PlayTime.SetItems(GuildConst.GetConst(typeof(GuildConst.ePlayTime), "未設定"));
            Popup_PlayTime.valueIndex = recruitData.playTime;
        }

        //ひとこと
        Label_Comment.text = InputMessageController.CorrectStringForDisplay(recruitData.recruitComment);
        // The label gets the display-corrected form, while m_commentText and guildWork.Comment
        // keep the raw server text, so display corrections are not fed back into the saved value.
        m_commentText = recruitData.recruitComment;
        
        //ギルド検索用ひとこと設定
        masterDataManager.guildWork.Comment = m_commentText;

        //ユーザ情報ビューア(共通) 
        userSummary.UserProfile = masterDataManager.Instance.UserProfile;
    }

    protected override void OnShown()
    {
        base.OnShown();

        // The fade-in starts only once the dialog is shown; Init only called CanvasIn.
        RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }
    #endregion

    #region events
    /// <summary>
    /// ギルド検索用ひとことボタン
    /// </summary>
    void OnClick_CommentEdit()
    {
        //ひとことダイアログを開く
        UIDialogSelfIntroduction dialog = RsGUIManager.ReqDialog<UIDialogSelfIntroduction>("UIDialogSelfIntroduction", true);
        // Runs when the comment dialog ends. It reloads both the label and m_commentText from
        // guildWork.Comment, so whatever is left there becomes this screen's comment.
        dialog.EndCallback = () =>
        {
            Label_Comment.text = InputMessageController.CorrectStringForDisplay(masterDataManager.guildWork.Comment);

            m_commentText = masterDataManager.guildWork.Comment;
        };

        //送信用ひとことを変更
        masterDataManager.guildWork.Comment = m_commentText;
        // Set after ReqDialog returns, together with guildWork.Comment above. The default text is
        // the player's nickname followed by a fixed invitation sentence, and both values sit on
        // the shared guildWork.
        masterDataManager.guildWork.DefaultComment = masterDataManager.Instance.UserStatus.playerInfo.nickname + "です。ギルドへのお誘いお待ちしてます！";
    }

    /// <summary>
    /// 保存して開くボタン
    /// </summary>
    void OnClick_SaveAndOpen()
    {
        APIRequestTeamUserRecruitRegister request =
            new APIRequestTeamUserRecruitRegister();

        // The comment comes from guildWork.Comment, not from the label, and passes through the API
        // correction. The three popup indices go out unchanged as searchField_1 to searchField_3.
        request.recruitComment = InputMessageController.CorrectStringForAPI(masterDataManager.guildWork.Comment);
        request.searchField_1 = Popup_GvgPace.valueIndex;
        request.searchField_2 = Popup_EventPace.valueIndex;
        request.searchField_3 = Popup_PlayTime.valueIndex;

        APIAgent.Instance.Access(
                request,
                (APIResponseTeamUserRecruitRegister res) =>
                {
                    // Only a response with no errorListKey counts as success; it fades the dialog
                    // out and shows the 保存しました message. Any other response leaves the dialog open.
                    if (res.errorListKey == null)
                    {
                        this.FadeOut();

                        UIDialogMsg.ShowDialog(string.Empty, "保存しました", UIDialog.CommandType.OK, (int x) =>
                            {
                                //何もしない
                            });
                    }
                    else
                    {
                    }
                },
                (APIError e) => { });
    }
    #endregion

    #region private methods
    /// <summary>
    /// FadeOut開始
    /// </summary>
    void FadeOut()
    {
        RsUtil.StartCoroutineSafe(this, co_FadeOut());
    }

    /// <summary>
    /// FadeOut
    /// </summary>
    private IEnumerator co_FadeOut()
    {
        // Waits one frame, then runs OnClick_BackButton only after the fade-out coroutine
        // completes, so the back handler never cuts the animation short.
        yield return null;

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeOut());
        OnClick_BackButton();
    }
    #endregion
}
