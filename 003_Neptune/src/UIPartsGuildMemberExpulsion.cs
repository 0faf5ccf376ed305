/*
 * Removes a guild member after a server check, a confirmation dialog and a second server call. A
 * click starts co_CheckTeamData, which first sends a resign request with check set to 1. Only when
 * that response carries no error key does it ask the user to confirm, using the member's nickname.
 * On confirmation it sends the resign request again without the check flag, then a team
 * notification request, and finishes in SuccessTeamResign, ErrorTeamResign or EndAPIConnect.
 * m_isClick blocks repeat clicks while this runs, and each outcome shown here clears it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// <summary>
// ユーザー部品 (除名)
// </summary>
public class UIPartsGuildMemberExpulsion : UIViewGuildMemberCommonSummary
{

#region SerializeField

    [SerializeField]
    private UIViewGuildRoleSummary		viewGuildRole;

#endregion // SerializeField

    public UIDialogGuildMemberExpulsion GuildMemberExpulsion;

    private System.Action<int>			m_callback;
    private bool                        m_isNoError;
    private string						m_dialogMsg			= string.Empty;
    /// <summary>
    /// Set on click and cleared by each outcome of the flow below, so a second tap while a dialog
    /// or request is pending does nothing.
    /// </summary>
    private bool m_isClick;

    // ------------------------------------------------------------------------
    // UNITY EVENT FUNCTIONS
    // ------------------------------------------------------------------------

    // <summary>
    // 引数適応処理
    // </summary>
    protected override void ApplyParam()
    {
        base.ApplyParam();

        // Resets the per-item state each time parameters are applied, so a reused item starts
        // without a pending click.
        m_dialogMsg				= string.Empty;
        m_callback				= null;
        m_isClick = false;

        // Role data is passed on only when it is present and the role id is nonzero; otherwise the
        // role view keeps what it showed before.
        if( UserRoleData != null && UserRoleId != 0 ) {
            viewGuildRole.RoleData = UserRoleData;
        }
    }

    private IEnumerator CheckTeamResignAPI()
    {
        var request = new APIRequestTeamResign();
        request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
        request.userId = GuildMemberData.userId;
        // Setting check to 1 separates this request from the one sent after confirmation, which
        // leaves the flag unset.
        request.check = 1;

        yield return APIAgent.Instance.AccessHidden<APIResponseTeamResign>(request,
            res =>
            {
                // A response with no error key clears m_isNoError, and that is what lets
                // co_CheckTeamData go on to the confirmation dialog. A response with an error key,
                // or a failed call, leaves it true.
                if (res.errorListKey != null)
                {
                    LogHelper.Log("hoge_log @@@@@ errorListKey : " + res.errorListKey);
                }
                else
                {
                    m_isNoError = false;
                }
            },
            error =>
            {
            });
    }
    #region audit system
    private IEnumerator co_CheckTeamData()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        // Set to true before the check, so only a check response without an error key can clear
        // it.
        m_isNoError = true;
        yield return RsUtil.StartCoroutineSafe(this, CheckTeamResignAPI());

        RsSingleton<UISupporter>.Instance.FinishAutoPlay();

        if (!m_isNoError)
        {
            bool _isNext = false;
            bool _isYesNo = false;

            UIDialogMsg _dialog = UIDialogMsg.ShowDialog( string.Empty, "[ff7f00]" + GuildMemberData.userData.nickname + "[-]さんを\n除名してよろしいですか？", UIDialog.CommandType.YesNo,
            x =>
            {
                if( x == RsCommandValue.OK )
                {
                    _isNext = true;
                    _isYesNo = true;
                }
                else
                {
                    _isNext = true;
                }
            });
            _dialog.SetButtons("除名する", "キャンセル");

            // Polls once per frame until the dialog callback reports either button.
            while( !_isNext )
            {
                yield return null;
            }

            if (_isYesNo)
            {
                // The connecting indicator is forced on and the loading dialog turned off for the
                // real request; each of the three ending methods restores both.
                APIAgent.Instance.ForceShowConnectingIndicator();
                APIAgent.Instance.ShowLoadingDialog = false;

                APIRequestTeamResign _request = new APIRequestTeamResign();
                _request.teamId = masterDataManager.Instance.UserTeamInfo.teamData.teamId;
                _request.userId = GuildMemberData.userId;

                APIAgent.Instance.Access( _request,
                    (APIResponseTeamResign res)=>
                    {
                        if (res.errorListKey != null)
                        {
                            EndAPIConnect();
                        }
                        else if (res.result == 1)
                        {
                            // Only a result of 1 counts as a completed removal, and it leads to a
                            // team notification request whose outcome picks the ending. Any other
                            // result, or an error key, goes to EndAPIConnect, which reloads the
                            // list without a message.
                            APIRequestTeamNotification req = new APIRequestTeamNotification();
                            APIAgent.Instance.Access(req, (APIResponseTeamNotification res2)=>
                            {
                                SuccessTeamResign();
                            }, 
                            (APIError e2)=>
                            {
                                ErrorTeamResign();
                            });
                        }
                        else
                        {
                            EndAPIConnect();
                        }
                    },
                    (APIError e) => 
                    {
                        ErrorTeamResign();
                    },
                    null, true, false
                );

            }
            else
            {
                m_isClick = false;
            }
        }
        else
        {
            m_isClick = false;
        }
    }
    /// <summary>
    /// Shows the completion message and reloads the member list when that dialog closes, whichever
    /// button closes it.
    /// </summary>
    private void SuccessTeamResign()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
        m_isClick = false;
        UIDialogMsg.ShowDialog(string.Empty, "除名しました", UIDialog.CommandType.OK, x =>
        {
            GuildMemberExpulsion.ReloadMemberList();
        });
    }
    /// <summary>
    /// Restores the loading settings and the click guard without reloading the list.
    /// </summary>
    private void ErrorTeamResign()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
        m_isClick = false;
    }
    /// <summary>
    /// Unlike ErrorTeamResign, this also reloads the member list so it shows the server's current
    /// membership.
    /// </summary>
    private void EndAPIConnect()
    {
        APIAgent.Instance.ShowLoadingDialog = true;
        APIAgent.Instance.ForceHideConnectingIndicator();
        GuildMemberExpulsion.ReloadMemberList();
        m_isClick = false;
    }
    #endregion
    // ------------------------------------------------------------------------
    // PROTECTED AND PRIVATE FUNCTIONS UNITY
    // ------------------------------------------------------------------------

    // <summary>
    // 除名クリック
    // </summary>
    private void OnClick_SelectBtn()
    {
        if (m_isClick)
            return;

        m_isClick = true;
        RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
    }
}
