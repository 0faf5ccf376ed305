/*
 * Shows the reward for one completed guild mission. Init finds the mission by TeamMissionId in
 * TeamMissionInfoList and reads only its first reward. Init calls InitFailed and then
 * InitFailedCallback if the list, the mission or its rewards are missing, if the reward type is 4
 * or 6, or if a type-5 role is not found. Reward type 5 selects toggle index 2 with the role name,
 * type 2 selects index 1 with the member limit, and type 1 selects index 0 with the guild-battle
 * value. Go_Touch stays hidden until the fade-in completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMissionReward : UIDialog {
	[SerializeField] UICanvasWidgetBase canvas;
	[SerializeField] UICompositeToggle Toggle_RewardType;
	[SerializeField] GameObject Go_Touch;

	[Header("共通")]
	[SerializeField] UILabel Label_Title;
	[SerializeField] TMPro.TextMeshPro TextM_Title;

	[Header("Gバトエリ増加")]
	[SerializeField] UILabel Label_BeforeNum;
	[SerializeField] UILabel Label_AfterNum;
	[SerializeField] TMPro.TextMeshPro TextM_AfterNum;

	[Header("メンバー上限増加")]
	[SerializeField] UILabel Label_BeforeMemberNum;
	[SerializeField] UILabel Label_AfterMemberNum;
	[SerializeField] TMPro.TextMeshPro TextM_AfterMemberNum;

	[Header("役職獲得")]
	[SerializeField] UILabel Label_GetPost;

	public int TeamMissionId;
	public System.Action InitFailedCallback;

	protected override IEnumerator Init ()
	{
		Go_Touch.SetActive(false);

		uTeamMissionInfoList teamMissionInfo = masterDataManager.Instance.TeamMissionInfoList;

		if (teamMissionInfo == null || teamMissionInfo.missionList == null)
		{
			InitFailed();
			if (InitFailedCallback != null)
			{
				InitFailedCallback();
			}

			yield break;
		}

		uTeamMissionInfoListData teamMissionData = teamMissionInfo.missionList.Find(x => x.teamMissionId == TeamMissionId);

		if (teamMissionData == null || teamMissionData.rewardList == null || teamMissionData.rewardList.Count == 0)
		{
			InitFailed();
			if (InitFailedCallback != null)
			{
				InitFailedCallback();
			}

			yield break;
		}

		if (Label_Title != null) {
			Label_Title.text = "ギルドミッション" + teamMissionData.missionName + "達成報酬";
		}
		if (TextM_Title != null) {
			TextM_Title.text = "ギルドミッション" + teamMissionData.missionName + "達成報酬";
		}

		// Types 4 and 6 have no view here. Other types not handled below keep the current toggle
		// index and still go on to CanvasIn.
		if (teamMissionData.rewardList[0].rewardType == 4 || teamMissionData.rewardList[0].rewardType == 6) {
			InitFailed();
			if (InitFailedCallback != null)
			{
				InitFailedCallback();
			}

			yield break;
		}

		if (teamMissionData.rewardList[0].rewardType == 5)
		{
			Toggle_RewardType.indexValue = 2;

			TeamRoleData roleData = masterDataManager.Instance.GetTeamRoleData(teamMissionData.rewardList[0].rewardValue);

			if (roleData != null) {
				if (Label_GetPost != null) {
					Label_GetPost.text = "役職[ff9900]「" + roleData.Name + "」[-]";
				}
			} else {
				InitFailed();
				if (InitFailedCallback != null)
				{
					InitFailedCallback();
				}

				yield break;
			}
			
		}
		else if (teamMissionData.rewardList[0].rewardType == 2)
		{
			Toggle_RewardType.indexValue = 1;

			// The current team value is shown as the new number and one less as the old one.
			// Example: limitMaxMemberNum 30 shows 29 then 30.
			int before = masterDataManager.Instance.UserTeamInfo.teamData.limitMaxMemberNum - 1;
			int after = masterDataManager.Instance.UserTeamInfo.teamData.limitMaxMemberNum;

			if (Label_BeforeMemberNum != null) {
				Label_BeforeMemberNum.text = before.ToString();
			}
			if (Label_AfterMemberNum != null) {
				Label_AfterMemberNum.text = after.ToString();
			}
			if (TextM_AfterMemberNum != null) {
				TextM_AfterMemberNum.text = after.ToString();
			}
		}
		else if (teamMissionData.rewardList[0].rewardType == 1)
		{
			Toggle_RewardType.indexValue = 0;

			// Same derivation as the member limit. Example: guildbattleRecovery 3 shows 2 then 3.
			int before = masterDataManager.Instance.UserTeamInfo.teamData.guildbattleRecovery - 1;
			int after = masterDataManager.Instance.UserTeamInfo.teamData.guildbattleRecovery;

			if (Label_BeforeNum != null) {
				Label_BeforeNum.text = before.ToString();
			}
			if (Label_AfterNum != null) {
				Label_AfterNum.text = after.ToString();
			}
			if (TextM_AfterNum != null) {
				TextM_AfterNum.text = after.ToString();
			}

		}

		canvas.CanvasIn();
	}


	protected override void OnShown()
	{
		base.OnShown();

		SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		Go_Touch.SetActive(true);
	}
}
