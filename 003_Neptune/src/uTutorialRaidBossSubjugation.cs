/*
 * PostProc stores the tutorial raid boss subjugation response, with its attack reward list, on
 * masterDataManager.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;
using GameDataEnums;

public class uTutorialRaidBossSubjugation : APIResponseBase
{
	public List<uRaidbossAttackRewardData> reward = null;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.TutorialRaidBossSubjugation = this;
	}

}
