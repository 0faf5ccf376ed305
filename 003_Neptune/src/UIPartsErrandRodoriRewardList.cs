/*
 * Fills one reward row from a door quest reward status. The icon and name come from the first
 * reward in rewardList. A receiveFlg of 1 switches the name and border toggles and shows the
 * received icon and overlay.
 */
using UnityEngine;

public class UIPartsErrandRodoriRewardList : MonoBehaviour
{
	[SerializeField]
	private UITexture rewardItemTexture;

	[SerializeField]
	private UILabel rewardNameLabel;

	[SerializeField]
	private UILabel rewardBorderPointLabel;

	[SerializeField]
	private UICompositeToggle toggleRewardNameLabel;

	[SerializeField]
	private UICompositeToggle toggleRewardBorderPointLabel;

	[SerializeField]
	private UISprite rewardGotIcon;

	[SerializeField]
	private UISprite rewardGotMordal;

	/// <summary>
	/// status.rewardList must be non-null and non-empty; the caller checks this before calling.
	/// </summary>
	public void SetData(uDoorQuestRewardStatus status)
	{
		uDoorQuestRewardList firstReward = status.rewardList[0];
		if (firstReward != null)
		{
			// The border point text is written to the label and to the toggle label, so both
			// toggle states show the same value.
			string borderPointText = string.Format("{0:#,0}", status.borderPoint);
			rewardBorderPointLabel.text = borderPointText;
			UISupporter.SetToggleLabel(toggleRewardBorderPointLabel, borderPointText);
			ShowReward(status, rewardItemTexture);
			// The id casts to eAssetCategory, giving a name with its count from the category,
			// value and number.
			string assetNameAndNum = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)firstReward.assetCategoryId, firstReward.assetValue, firstReward.assetNum);
			rewardNameLabel.text = assetNameAndNum;
			UISupporter.SetToggleLabel(toggleRewardNameLabel, assetNameAndNum);
		}
		// Received-state visuals are set even when the first reward entry is null.
		toggleRewardNameLabel.SetBooleanValue(status.receiveFlg != 1);
		toggleRewardBorderPointLabel.SetBooleanValue(status.receiveFlg != 1);
		rewardGotIcon.gameObject.SetActive(status.receiveFlg == 1);
		rewardGotMordal.gameObject.SetActive(status.receiveFlg == 1);
	}

	private void ShowReward(uDoorQuestRewardStatus reward, UITexture tex2D)
	{
		// The icon load is asynchronous, so the texture may update after SetData returns.
		if (reward != null && reward.rewardList != null && reward.rewardList.Count > 0)
		{
			AssetSupport.LoadIconAsync(tex2D, (masterDataManager.eAssetCategory)reward.rewardList[0].assetCategoryId, reward.rewardList[0].assetValue, reward.rewardList[0].assetNum);
		}
	}
}
