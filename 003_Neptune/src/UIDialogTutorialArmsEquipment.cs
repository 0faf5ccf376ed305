/*
 * Tutorial equipment dialog that fills a battle status summary with the user's current job and
 * avatar. It also turns off the back button's collider so the player cannot leave through it.
 */
using System.Collections;
using UnityEngine;

using jp.co.dortedor.library;
using CAPI;

public class UIDialogTutorialArmsEquipment : UIDialog 
{
	#region Constant
	#endregion

	#region SerializeField

	[SerializeField]
    UIViewBattleStatusSummary viewBattleStatusSummary;

	[SerializeField]
	UIButtonTween buttonBack;

    #endregion

	#region Private Variable
    #endregion

    #region UIDialog

    protected override IEnumerator Init()
	{
		//-------------------------------
		// UI管理

		// ステータス
        int job_id = masterDataManager.Instance.UserJob.jobId;
        int job_avatar_id = masterDataManager.Instance.UserJob.jobAvatarId;

        // Both ids must be assigned before Reset so the summary rebuilds from the current job and
        // avatar.
        viewBattleStatusSummary.JobId = job_id;
        viewBattleStatusSummary.AvatarId = job_avatar_id;
        viewBattleStatusSummary.Reset();
		//-------------------------------
		// ガチャ結果

		int gacha_card_id = RsSingleton<SaveDataManager>.Instance.localSaveData.firstTutorialGachaGetCardId;
		int count = 0;
		
		// 戻るボタン
		buttonBack.activeCollider = false;

		yield break;
	}
	#endregion

	#region Public Methods
    #endregion
}
