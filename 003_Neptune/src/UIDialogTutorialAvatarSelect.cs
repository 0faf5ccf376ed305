/*
 * Tutorial dialog for choosing the male or female avatar of a job, then saving that choice to the
 * server. The caller sets the job id and completion callback through Initialize before Init runs.
 * Init raises the dialog above its parent's depth and disables all buttons. OnShown fades in and
 * then re-enables them. A selection asks for confirmation. A yes answer saves a tutorial step,
 * looks up the job's default avatar for the chosen sex, and sends a job change. On success FadeOut
 * invokes the callback and removes all dialogs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CAPI;
using jp.co.dortedor.library;

public class UIDialogTutorialAvatarSelect : UIDialog 
{
    #region SerializeField

    [SerializeField]
    UICanvasWidgetBase canvas;

	[SerializeField]
	UIViewMyJobSummary viewMyJobSummary;

	[SerializeField]
	List<UIButtonTween> buttonList;

    #endregion

    #region Private Variable

	/// <summary>
	/// Invoked once in FadeOut after a successful job change. It may be null.
	/// </summary>
	private Action callback;
	private int m_JobId;
	private int m_AvatarId;
	/// <summary>
	/// Lets the return-to-job-select button close the dialog only on its first press.
	/// </summary>
	private bool once_flg = false;

    #endregion

    #region UIDialog

	protected override void OnAwake()
	{
		base.OnAwake ();
	}
	protected override IEnumerator Init()
	{
        canvas.CanvasIn();

        // 表示優先度を最大化する
        UIBase ui = gameObject.GetComponentInParent<UIBase>();
        // Locks the parent at maximum depth and renumbers this dialog's panels starting just above
        // the parent's current maximum, so the dialog draws over everything else.
        ui.isLockedMaxDepth = true;
        UIBase.NormalizePanelDepth(gameObject, ui.sortingOrder, ui.maxDepth + 1);
        // ボタン操作を封印する
        DisableAllButton();

        int JobId = m_JobId;
        if (APIAgent.Instance != null)
        {
			viewMyJobSummary.JobId = JobId;
        }




        // Reads m_JobId, which is only valid if Initialize ran before Init.
        JobData job_data = masterDataManager.Instance.GetJobData(JobId);

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, FadeIn());
    }

	IEnumerator FadeIn()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		EnableAllButton();
	}
	#endregion

	#region Public Methods

	public void SetCallback(Action callback)
	{
		this.callback = callback;
	}

    /// <summary>
    /// Must be called before the dialog's Init, which reads m_JobId.
    /// </summary>
    public void Initialize(int JobId, Action callback)
    {
        this.m_JobId = JobId;
        this.callback = callback;
    }
    #endregion

    #region UI EventHandlers
	void OnClick_SelectMan()
	{
		SelectAvatarConfirm(true);
	}

    void OnClick_SelectWoman()
    {
		SelectAvatarConfirm(false);
    }
    void OnClick_ReturnJobSelect()
    {
        if (!once_flg)
        {
            base.OnClick_BackButton();
            once_flg = true;
        }
    }


	// 変更する
	void SelectAvatarConfirm (bool Man)
	{
		int job_id = m_JobId;
		string avatarText = string.Empty;

		// Blocks further taps while the confirmation is open. Only the "no" path re-enables the
		// buttons.
		DisableAllButton ();

		// Builds the prompt from the job name, a sex marker and a question suffix.
		avatarText += masterDataManager.Instance.GetJobData(job_id).JobName;
		if (Man)
			avatarText += "男";
		else
			avatarText += "女";
		avatarText += "でよろしいですか？";
		
		UIDialogMsg.ShowDialog(
			string.Empty,
			avatarText,
			UIDialog.CommandType.YesNo,
			(x)=>{

			// A value of 1 is the yes answer. Any other result goes to the else branch and
			// restores the buttons.
			if(x == 1)
			{
				// The tutorial step is saved before the avatar lookup and the job change request.
				TutorialManager.SaveStepByAPI(19);
				JobAvatarData avatarData;
				if (Man) 
				{
					avatarData = masterDataManager.Instance.GetJobAvatarDefaultData (job_id, JobAvatarData.eSex.MAN);
				}
				else
				{
					avatarData = masterDataManager.Instance.GetJobAvatarDefaultData (job_id, JobAvatarData.eSex.WOMAN);
				}

				m_AvatarId = avatarData.JobAvatarId;
				AccessSetJobAndAvatar();
			}
			else
			{
					EnableAllButton ();
			}
		});
	}

	public void AccessSetJobAndAvatar()
	{
		LogHelper.Log ("AccessSetJobAndAvatar");

		List<APIRequestBase> requestBaseList = new List<APIRequestBase> ();

		APIRequestJobChange request_change_avatar = new APIRequestJobChange ();
		request_change_avatar.jobId = m_JobId;
		request_change_avatar.jobAvatarId = m_AvatarId;
		// The job change and a user status request go out as one batch.
		request_change_avatar.equipFlg = 1;

		requestBaseList.Add (request_change_avatar);
		requestBaseList.Add(new APIRequestUserStatus());


		APIAgent.Instance.Access<APIResponseJobChange>(
			requestBaseList, 
			(APIResponseJobChange res) => {
                // The response can arrive after the dialog is destroyed or hidden. Unity objects
                // compare equal to null once destroyed, so this check stops the coroutine from
                // starting on a dead object.
                if (this != null && this.gameObject.gameObject != null && gameObject.activeInHierarchy == true)
                {
                    RsUtil.StartCoroutineSafe(this, FadeOut());
                }
                
            },
			(APIError error) => 
			{
			});		
	}

    IEnumerator FadeOut()
    {
        // Waits one frame, then runs the callback before removing all dialogs.
        yield return null;
        if (callback != null)
        {
            callback();
        }
        RsGUIManager.RemoveDialogAll(true);
    }

    public void EnableAllButton()
    {
        foreach (var b in buttonList)
        {
            SetEnableButtonTween(b, true);
        }
    }

    public void DisableAllButton()
    {
        foreach (var b in buttonList)
        {
            SetEnableButtonTween(b, false);
        }
    }

    /// <summary>
    /// Disables both the tween component and its BoxCollider. Null buttons and missing colliders
    /// are skipped.
    /// </summary>
    private void SetEnableButtonTween(UIButtonTween button, bool isEnable)
    {
        if (button != null)
        {
            button.enabled = isEnable;
            BoxCollider collider = button.GetComponent<BoxCollider>();
            if (collider != null)
            {
                collider.enabled = isEnable;
            }
        }
    }
    #endregion
}
