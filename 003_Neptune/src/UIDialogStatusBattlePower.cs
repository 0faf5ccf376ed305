/*
 * Opens the battle-power status view for the user's current job and avatar, passing their IDs from
 * masterDataManager.Instance.UserJob when the view is assigned.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIDialogStatusBattlePower : UIDialog
{
	// 戦闘力View
	[SerializeField]
	private UIViewBattleStatusSummary viewBattleStatusSummary = null;

	protected override IEnumerator Init()
	{
        uJobListData jobData = masterDataManager.Instance.UserJob;
		ValueMisc valueMisc = APIResponseBase.CreateInstance<ValueMisc>();


        // 戦闘力表示
		if (viewBattleStatusSummary != null)
		{

			viewBattleStatusSummary.JobId = masterDataManager.Instance.UserJob.jobId;
            viewBattleStatusSummary.AvatarId = masterDataManager.Instance.UserJob.jobAvatarId;
		}


		yield break;
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
