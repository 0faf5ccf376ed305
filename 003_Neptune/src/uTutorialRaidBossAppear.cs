/*
 * PostProc stores this response, which holds the tutorial boss's userRaidbossId, on
 * masterDataManager.
 */
using UnityEngine;
using Network;
using GameDataEnums;

public class uTutorialRaidBossAppear : APIResponseBase
{
	/// <summary> チュートリアルボスの userRaidbossID</summary>
	public int userRaidbossId = 0;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.TutorialRaidBossAppear = this;
	}
}
