/*
 * Confirms a job growth and sends it to the server. UIDialogJobGrow supplies JobId, AvatarId and
 * NeedAssetNum. Init shows the level before and after, and the free-crystal balance before and
 * after paying NeedAssetNum. OnClick_Exec sends the grow request in one batch with user status and
 * ability list requests, and requests the job list only after that batch succeeds. On success the
 * dialog calls callback, closes itself and opens UIDialogJobLvUp. On any failure it restores the
 * indicator settings and accepts clicks again. m_isClick blocks a second submission while a
 * request is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogJobGrowExec : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UIViewMyJobSummary ViewJobSummary;

	[SerializeField]
	private UILabel Label_JLvNotice;

	[SerializeField]
	private UILabel Label_JLvBefore;

	[SerializeField]
	private UILabel Label_JLvAfter;

	[SerializeField]
	private GameObject Obj_JLvMax;

	[SerializeField]
	[Header("Button")]
	private UILabel Label_BeforeAssetNum;

	[SerializeField]
	private UILabel Label_AfterAssetNum;

	public int JobId;

	public int AvatarId;

	public int NeedAssetNum;

	[HideInInspector]
	public Action callback;

	private bool m_isClick;

	protected override IEnumerator Init()
	{
		JobData _jobData = masterDataManager.Instance.GetJobData(JobId);
		uJobListData _uJob = masterDataManager.Instance.GetUserJobData(JobId);
		if (_jobData == null || _uJob == null)
		{
			InitFailed();
			yield break;
		}
		if (AvatarId == 0)
		{
			JobAvatarData _avatarData = masterDataManager.Instance.GetJobAvatarDefaultData(JobId);
			if (_avatarData != null)
			{
				AvatarId = _avatarData.JobAvatarId;
			}
		}
		int _assetOwnNum = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
		if ((bool)ViewJobSummary)
		{
			ViewJobSummary.SetJobAndAvatarId(JobId, AvatarId);
		}
		// The max marker appears only when the job is already at max level, but the after label
		// still shows the level plus one.
		Obj_JLvMax.SetActive(_uJob.level == _jobData.MaxLevel);
		Label_JLvBefore.text = _uJob.level.ToString();
		Label_JLvAfter.text = (_uJob.level + 1).ToString();
		Label_BeforeAssetNum.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, _assetOwnNum), 4);
		// The balance after payment is clamped to zero; for example, owning 300 and needing 500
		// shows 0.
		Label_AfterAssetNum.text = NumberDisp.Instance.ConvNum(Mathf.Max(0, _assetOwnNum - NeedAssetNum), 4);
		if (Label_JLvNotice != null)
		{
			Label_JLvNotice.text = string.Format("ブルークリスタルを{0:#,0}個消費して\nJLvをアップしてよろしいですか？", NeedAssetNum);
		}
		UILayoutOrder.AdjustLayout(base.gameObject);
		// The click guard is cleared here, so each opening of the dialog accepts one submission.
		m_isClick = false;
		canvas.CanvasIn();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	private void OnClick_Exec()
	{
		if (!m_isClick)
		{
			m_isClick = true;
			// The forced indicator and the disabled loading dialog stay in place until
			// OnSuccess_ExecJobGrow or OnError_ExecJobGrow restores both.
			APIAgent.Instance.ForceShowConnectingIndicator();
			APIAgent.Instance.ShowLoadingDialog = false;
			List<APIRequestBase> list = new List<APIRequestBase>();
			APIRequestJobGrow growRequest = new APIRequestJobGrow();
			growRequest.jobId = JobId;
			growRequest.assetValue = 2;
			growRequest.assetNum = NeedAssetNum;
			list.Add(growRequest);
			list.Add(new APIRequestUserStatus());
			list.Add(new APIRequestAbilityList());
			// Success is reported only after the batch and the later job list request both
			// succeed. A failure of either one goes to OnError_ExecJobGrow.
			APIAgent.Instance.Access(list, delegate(APIResponseJobGrow res)
			{
				APIAgent.Instance.Access<uJobList>(new APIRequestJobList(), delegate
				{
					OnSuccess_ExecJobGrow(res);
				}, delegate
				{
					OnError_ExecJobGrow();
				}, null, false);
			}, delegate
			{
				OnError_ExecJobGrow();
			});
		}
	}

	private void OnSuccess_ExecJobGrow(APIResponseJobGrow _res)
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		JobData jobData = masterDataManager.Instance.GetJobData(JobId);
		// The server's cumulative experience before and after the grow is mapped through the job's
		// experience table, so the level-up dialog shows the levels that table gives for those
		// totals.
		JobExperienceData beforeExpData = masterDataManager.Instance.GetJobExperienceByAccumExp(jobData.ExperienceType, _res.beforeExp);
		JobExperienceData afterExpData = masterDataManager.Instance.GetJobExperienceByAccumExp(jobData.ExperienceType, _res.afterExp);
		LogHelper.Log("dbg_log @@@@@ OnSuccess_ExecJobGrow");
		if (callback != null)
		{
			// The callback runs before this dialog is closed and the level-up dialog is opened.
			callback();
		}
		RsGUIManager.BackDialog();
		UIDialogJobLvUp lvUpDialog = RsGUIManager.ReqDialog<UIDialogJobLvUp>("Job/UIDialogJobLvUp", false, delegate
		{
		}, null);
		lvUpDialog.Initialize(JobId, AvatarId, beforeExpData.Level, afterExpData.Level);
	}

	private void OnError_ExecJobGrow()
	{
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		// Clearing the flag lets the player retry after a failure.
		m_isClick = false;
	}

	private IEnumerator DelayClose()
	{
		// Waits half a second, then closes the dialog through the back-button handler.
		yield return new WaitForSeconds(0.5f);
		OnClick_BackButton();
	}
}
