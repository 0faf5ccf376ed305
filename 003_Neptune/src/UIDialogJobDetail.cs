/*
 * Fills a job detail dialog from the pending job and avatar ids in statusWork.jobEditData. An
 * unowned job shows its GetWay text as the acquisition condition, and the job is found through the
 * avatar when the job id has no master data. An owned job shows a fixed already-acquired message.
 */
using UnityEngine;
using System.Collections;

public class UIDialogJobDetail : UIDialog {

	[SerializeField]
	private UIViewMyJobSummary viewMyJobSummary;	//ジョブ情報

	[SerializeField]
	private UILabel labelGetConditionBody;

	protected override IEnumerator Init()
	{
		//取得条件は所持していないジョブだけ表示させる
		int job_id = masterDataManager.statusWork.jobEditData.jobId;
		int avatar_id = masterDataManager.statusWork.jobEditData.avatarId;

		uJobListData user_job_data = masterDataManager.Instance.GetUserJobData(job_id);
		//ジョブ獲得の条件取得
		if( user_job_data == null ){
			JobData master_job = masterDataManager.Instance.GetJobData(job_id);
			if( master_job == null ){
				JobAvatarData avatar_data = masterDataManager.Instance.GetJobAvatarData(avatar_id);
				master_job = masterDataManager.Instance.GetJobData(avatar_data.JobId);
				// The job id is replaced so the summary view below shows the avatar's job.
				job_id = avatar_data.JobId;
			}
			labelGetConditionBody.text = master_job.GetWay;
		}
		else{
			labelGetConditionBody.text = "既に獲得しています";
		}

		//ジョブの詳細を所持しているジョブ特典は見れるようにする
		viewMyJobSummary.JobId = job_id;
		viewMyJobSummary.AvatarId = avatar_id;

		
		yield break;
	}

	/// <summary>
	/// 閉じるボタン押下時.
	/// </summary>
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
