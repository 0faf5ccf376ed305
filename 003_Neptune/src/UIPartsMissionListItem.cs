/*
 * Fills one normal-mission row with the mission's name and its reward summary.
 */
using Renlarex;
using UnityEngine;

public class UIPartsMissionListItem : MonoBehaviour
{
	[SerializeField] UILabel missionLabel;
	[SerializeField] UIViewAssetSummary reward;

	public void Boot (uMissionNormalDetailListData data)
	{
		missionLabel.text = data.missionName;

			// Takes the first master reward whose mission id matches; if none exists, the reward
			// view keeps whatever it showed before.
			NormalMissionRewardData rewardData = masterDataManager.Instance.MasterMissionRewardList.Find (x=>x.NormalMissionId == data.normalMissionId);
			if (rewardData != null) {
				reward.AssetValue = rewardData.AssetValue;
				reward.AssetNum = rewardData.AssetNum;
				reward.AssetCategoryId = rewardData.AssetCategoryId;

				// Rewards already received are drawn with the grayscale shader.
				if (data.status == uMissionNormalDetailListData.STATUS.RECEIVE) {
					reward.textureAssetIcon.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale);
				}
			}

	}

}
