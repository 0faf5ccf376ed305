/*
 * Dialog that makes one trophy the guild's displayed trophy. co_TrophySet first sends a check
 * request (check = 1) and sends the real request only when that check comes back without an
 * errorListKey. The real request is batched with a team info request. On success, co_ReloadProfile
 * reloads team info, closes the dialog, fires CallBack once and shows a completion message.
 * co_CheckTeamData reloads team info and picks a message for users without a guild or without
 * master rights.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;




public class UIDialogGuildTrophySetting : UIDialog
{

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UIViewGuildTrophyItemSummary v_guildTrophyItemSummary;

    private uTrophyList trophyList;
    /// <summary>
    /// Reads and writes the summary view's trophy directly; the trophyList field is not used by it.
    /// </summary>
    public uTrophyList TrophyList
    {

        get
        {
            return v_guildTrophyItemSummary.teamInfoTrophy;
        }
        set
        {
            v_guildTrophyItemSummary.teamInfoTrophy = value;
        }
    }

    /// <summary>
    /// Fired once after a successful setting, then set to null so it cannot fire twice.
    /// </summary>
    public System.Action CallBack;
    private System.Action<int> m_callback;
    private string m_dialogMsg = string.Empty;

    /// <summary>
    /// Set true before the check; the check's success callback sets it false when errorListKey is
    /// null. False is the state that lets co_TrophySet send the real request.
    /// </summary>
    private bool m_isNoError;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    /// <summary>
    /// Both callbacks are empty; nothing here reads the response.
    /// </summary>
    public IEnumerator ReloadTeamInfo()
    {
        List<APIRequestBase> requestList = new List<APIRequestBase>();
        requestList.Add(new APIRequestTeamInfo());
        requestList.Add(new APIRequestUserStatus());

        yield return APIAgent.Instance.Access<uTeamInfo>(requestList, (uTeamInfo res) =>
        {
        }, (e) =>
        {
        });

        yield break;
    }

    public void OnClick_Setting()
    {
        RsUtil.StartCoroutineSafe(this, co_TrophySet());
    }

    private IEnumerator CheckTeamTrophyDisplayAPI()
    {

        // Registers an OK action on UISupporter, before the check is sent, that sets IsBackMypage
        // and requests the my-page screen.
        UISupporter.cb_OkAct = () =>
        {
            masterDataManager.guildWork.IsBackMypage = true;
            UISupporter.ReqScreenMyPage();
        };

        APIRequestTeamTrophyDisplay request = new APIRequestTeamTrophyDisplay();
        request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        request.trophyId = v_guildTrophyItemSummary.trophyData.TrophyId;
        request.displayFlg = 1;
        // check = 1 marks this as the pre-check; the real request below sends the same team,
        // trophy and displayFlg without it.
        request.check = 1;
        yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request, (res) =>
        {

            if (res.errorListKey == null)
            {
                m_isNoError = false;
            }
            else
            {
                LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
            }

        }, (e) =>
        {
        }
        );

        yield break;
    }

    private IEnumerator co_TrophySet()
    {        
        // Paired with FinishAutoPlay below, which runs whether or not the real request is sent.
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        m_isNoError = true;

        yield return RsUtil.StartCoroutineSafe(this, CheckTeamTrophyDisplayAPI());

        if (!m_isNoError)
        {
            List<APIRequestBase> requestList = new List<APIRequestBase>();

            APIRequestTeamTrophyDisplay request = new APIRequestTeamTrophyDisplay();
            request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
            request.trophyId = v_guildTrophyItemSummary.trophyData.TrophyId;
            request.displayFlg = 1;
            requestList.Add(request);
            // Team info is requested in the same batch as the display change.
            requestList.Add(new APIRequestTeamInfo());

            // Yielded, so FinishAutoPlay below runs after the response arrives.
            yield return APIAgent.Instance.Access<APIResponseBase>(requestList, (APIResponseBase res) =>
            {
                // A response with an errorListKey is only logged; the dialog stays open and
                // CallBack does not fire.
                if (res.errorListKey == null)
                {
                    cbSuccessForTrophyDisplay();
                }
                else
                {
                    LogHelper.Log("dev_log @@@@@ errorListKey : " + res.errorListKey);
                }
            }, (e) =>
            {
                cbErrorForTrophyDisplay();
            }
            );
        }

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    /// <summary>
    /// ギルド管理者権限のエラーチェック
    /// </summary>
    /// <returns></returns>
    private IEnumerator co_CheckTeamData()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

        m_dialogMsg = string.Empty;
        m_callback = null;

        int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
        int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
        uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;

        // Only the first failing check sets a message, because each later check requires
        // m_dialogMsg to still be empty. Example: teamId 0 gives the no-guild message, and the
        // checks below are skipped.
        if (m_dialogMsg == string.Empty && _teamId == 0)
        {
            m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";

            m_callback = (i) =>
            {
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage();
            };
        }

        // When UserTeamInfo is null this check sets the message, so the rights check below never
        // dereferences _userTeamInfo.
        if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
        {
            m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";

            m_callback = (i) =>
            {
                masterDataManager.guildWork.IsBackMypage = true;
                UISupporter.ReqScreenMyPage();
            };
        }

        // Users who are neither master nor sub-master get a message but no m_callback, which stays
        // null.
        if (m_dialogMsg == string.Empty && !_userTeamInfo.IsUserGuildMaster(_userId) && !_userTeamInfo.IsUserSubGuildMaster(_userId))
        {
            m_dialogMsg = "ギルド管理者の権限がないため\n操作できません\n\nギルドマスター・副マスターのみ\n操作可能です";
        }

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        yield break;
    }

    //エラーコード別に個別のコールバックを用意
    private void cbSuccessForTrophyDisplay()
    {
        RsUtil.StartCoroutineSafe(this, co_ReloadProfile());
    }

    private IEnumerator co_ReloadProfile()
    {
        // Team info is reloaded before the dialog closes and CallBack runs.
        yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());

        //UIDialogGuildTrophyList以前のみをトロフィー設定完了時に閉じる
        OnClick_BackButton();

        if (CallBack != null)
        {
            CallBack();
            // Cleared so the callback cannot run a second time.
            CallBack = null;
        }

        UIDialogMsg.ShowDialog("", "トロフィー設定が完了しました", UIDialog.CommandType.OK, (i) => { });
    }

    private void cbErrorForTrophyDisplay()
    {
    }
}
