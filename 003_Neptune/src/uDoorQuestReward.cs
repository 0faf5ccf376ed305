/*
 * A list of reward tiers, which PostProc registers on masterDataManager as DoorQuestReward.
 */
using System.Collections.Generic;

public class uDoorQuestReward : APIResponseBase
{
	public List<uDoorQuestRewardStatus> rewardStatus;																		//状態

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestReward = this;
    }
}
