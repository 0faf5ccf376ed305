/*
 * Shows the first reward's texture and name with the day number built from loginCount. It keeps
 * the button tween disabled until the controller's animation reports its end through
 * OnFinishAnimation. rewardList must hold at least one entry, and Boot replaces the controller's
 * callback on each call.
 */
using UnityEngine;

public class UICanvasLoginBonusSpecialNormal : UICanvasWidgetBase
{
	[SerializeField]
	UILabel loginCountLabel;

	[SerializeField]
	UITexture rewardTexture;
	[SerializeField]
	UILabel rewardLabel;

	[SerializeField]
	AnimationTransformController controller;
	[SerializeField]
	UIButtonTween buttonTween;

	public void Boot(uLoginBonusData special)
	{
		var reward = special.rewardList[0];
		AssetSupport.LoadAsync(rewardTexture, (masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, null, (texture) =>
		 {
			 rewardTexture.mainTexture = texture;
		 }, null, 0, true);
		rewardLabel.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, reward.assetNum);
		loginCountLabel.text = special.loginCount + "日目";

		UISupporter.SetEnableButtonTween(buttonTween, false);
		controller.Callback = OnFinishAnimation;
		controller.AnimationSequence();
	}

	void OnFinishAnimation()
	{
		UISupporter.SetEnableButtonTween(buttonTween, true);
	}
}
