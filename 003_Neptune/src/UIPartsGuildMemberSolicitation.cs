/*
 * Shows one scouted player and lets the guild withdraw the scout. A cancel click runs
 * co_CheckTeamData, which first sends the cancel request with check set to 1. Only when that
 * response has no error key does it ask for confirmation, and confirming sends the cancel again
 * without the check flag. On success a message dialog appears, and closing it with OK destroys
 * this row and runs the OnValueChanged delegates.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// <summary>
// ユーザー部品 (スカウト済み)
// </summary>
public class UIPartsGuildMemberSolicitation : MonoBehaviour
{
    #region SerializeField

	[SerializeField]
	protected UIViewGuildMemberCommonSummary	viewGuildCommonSummay;

	public UIButtonTween buttonApply;
    #endregion 

	private uTeamSolicitationMemberData _solicitationMember;
	private bool             _isMember = true;

    public uTeamSolicitationMemberData SolicitationMember
	{
		get { return viewGuildCommonSummay.SolicitationMemberData; }
		// Reads from and writes to the shared summary; a null value is ignored, so the summary
		// keeps its previous data.
		set
		{
			LogHelper.Log("=========setしているところ");
			if ( value != null ) {
				LogHelper.Log("========値はわたっています");
				viewGuildCommonSummay.SolicitationMemberData = value; }
		}
	}

	public UISprite spriteMsgBg;
	public List<EventDelegate> OnValueChanged = new List<EventDelegate>();
    /// <summary>
    /// A member hides the apply button and widens the message background to 420; a non-member shows
    /// the button and narrows the background to 240.
    /// </summary>
    public bool isMember
	{
		get { return _isMember; }
		set
		{
			_isMember = value;
			if( _isMember )
			{
				buttonApply.gameObject.SetActive( false );
				spriteMsgBg.width = 420;
			}
			else
			{
				buttonApply.gameObject.SetActive( true );
				spriteMsgBg.width = 240;
			}
		}
	}

    // ------------------------------------------------------------------------
    // PUBLIC METHODS
    // ------------------------------------------------------------------------
	private System.Action<int>			m_callback;
    private bool                        m_isConfirm;
    private bool                        m_isNoError;
    private string						m_dialogMsg			= string.Empty;

    public UIDialogGuildScout GuildScout;

	// <summary>
	// スカウト取消し処理
	// </summary>
    public void OnClick_CancelSolicitation()
    {
        // Each click starts a separate check coroutine.
        RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
    }
    private IEnumerator CheckTeamSolicitationCancelAPI()
    {
        var request = new APIRequestTeamSolicitationCancel();
        request.targetUserId = new List<int>();
        request.targetUserId.Add(SolicitationMember.userData.userId);
        request.check = 1;

        yield return APIAgent.Instance.AccessHidden<APIResponseBase>(request,
            res =>
            {
                if (res.errorListKey != null)
                {
                    LogHelper.Log("hoge_log @@@@@ errorListKey : " + res.errorListKey);
                }
                else
                {
                    // Clearing m_isNoError on a response without an error key is what opens the
                    // confirmation dialog. An error key, or a failed call, leaves it true, and no
                    // dialog is shown.
                    m_isNoError = false;
                }
            },
            error =>
            {
            });
    }
    private IEnumerator co_CheckTeamData()
    {
        RsSingleton<UISupporter>.Instance.StartAutoPlay();

        m_isNoError = true;
        yield return RsUtil.StartCoroutineSafe(this, CheckTeamSolicitationCancelAPI());

        if (!m_isNoError)
        {
            string targetUserName = SolicitationMember.userData.nickname;

            UIDialogMsg _dialog = UIDialogMsg.ShowDialog(string.Empty, targetUserName + "さんの\nスカウトを取下げてもよろしいですか？", UIDialog.CommandType.YesNo,
               x =>
            {
                if (x == RsCommandValue.OK)
                {
                    var request = new APIRequestTeamSolicitationCancel();
                    request.targetUserId = new List<int>();
                    request.targetUserId.Add(SolicitationMember.userData.userId);

                    APIAgent.Instance.Access<APIResponseBase>(request,
                    res =>
                    {
                        if (res.errorListKey != null)
                        {
                            // An error key on the real cancel is only logged; the row stays and no
                            // message appears.
                            LogHelper.Log("hoge_log @@@@@ errorListKey : " + res.errorListKey);
                        }
                        else
                        {
                            cbSuccessForSolicitationCancel();
                        }
                    },
                    error =>
                    {
                        cbErrorForSolicitationCancel();
                    }
                    );
                }
            });
            _dialog.SetButtons("取下げる", "キャンセル");
        }

        // Runs right after the dialog is shown, not after the user answers, because nothing here
        // waits on the dialog callback.
        RsSingleton<UISupporter>.Instance.FinishAutoPlay();
    }

    void cbSuccessForSolicitationCancel()
    {
        UIDialogMsg.ShowDialog(string.Empty, "スカウトを取下げました", UIDialog.CommandType.OK,
            x =>
            {
                if (x == RsCommandValue.OK)
                {
                    // Destroy takes effect at the end of the frame, so the OnValueChanged
                    // delegates still run from this component.
                    Destroy(this.gameObject);

                    EventDelegate.Execute(this.OnValueChanged);
                }
            });
    }
    void cbErrorForSolicitationCancel()
    {

    }

	// <summary>
	// ユーザープロフィール画面へ
	// </summary>
	private void OnClick_AvatarProfile()
	{
		masterDataManager.profileWork.TargetUserId	= SolicitationMember.userData.userId;
		RsGUIManager.ReqDialog( "Profile/UIDialogCommonProfile", true, null );
	}

}
