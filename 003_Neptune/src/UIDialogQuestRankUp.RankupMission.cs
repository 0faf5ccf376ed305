using System.Collections;

/// <summary>
/// The rewards of the missions cleared by the rank up.
/// </summary>
public partial class UIDialogQuestRankUp
{
	/// <summary>
	/// Shows each reward of each cleared rank-up mission (response.receiveList) in a reward
	/// dialog, one after another, each waited for until it is closed.
	/// </summary>
	private IEnumerator PlayRankupMission()
	{
		foreach (APIMissionGetRankupReceive receive in response.receiveList)
		{
			if (receive.rewardList == null)
			{
				continue;
			}
			foreach (APIMissionGetRankupReceiveReward reward in receive.rewardList)
			{
				bool isFinish = false;
				UIDialogCommonReward dialog = RsGUIManager.ReqDialog<UIDialogCommonReward>("UIDialogCommonReward", true, (int x) => { isFinish = true; });
				dialog.ViewType = UIDialogCommonReward.VIEW_TYPE.Default;
				dialog.SetAssetValues(reward.assetCategoryId, reward.assetValue, reward.assetNum);
				while (!isFinish)
				{
					yield return null;
				}
			}
		}
	}
}
