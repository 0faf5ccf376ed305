/*
 * Holds a tower point, its reward list and a display date; PostProc publishes it and, while the
 * reward is unreceived, writes it to local save data.
 */
using System.Collections.Generic;

public class uBattleTowerPointReward : APIResponseBase
{
	public enum eReceiveStatus
	{
		Received,
		UnReceived
	}

	public int point;
	public uBattleTowerPointReward.eReceiveStatus receiveStatus;
	public List<uRewardListData> rewardList;
	public string displayDate;

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.BattleTowerPointReward = this;
		// The Count check avoids indexing an empty list; only element 0 is saved, so any later
		// rewards in the list are not stored.
		if (this.receiveStatus == uBattleTowerPointReward.eReceiveStatus.UnReceived && this.rewardList.Count > 0)
		{
			RsSingleton<SaveDataManager>.Instance.SaveBattleTowerPointReward(this.point, (int)this.rewardList[0].AssetCategoryId, this.rewardList[0].AssetValue, this.rewardList[0].AssetNum, this.displayDate);
			RsSingleton<SaveDataManager>.Instance.Save();
		}
	}
}
