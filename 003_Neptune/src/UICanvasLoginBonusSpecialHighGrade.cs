/*
 * Shows the first reward's texture and name, then keeps the button tween disabled while the
 * controller's animation runs. OnFinishAnimation re-enables it, so the player can only continue
 * after the sequence ends. rewardList must hold at least one entry.
 */
using UnityEngine;

public class UICanvasLoginBonusSpecialHighGrade : UICanvasWidgetBase
{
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
		},null ,0, true);
		rewardLabel.text = AssetSupport.GetAssetNameAndNum((masterDataManager.eAssetCategory)reward.assetCategoryId, reward.assetValue, reward.assetNum);

		UISupporter.SetEnableButtonTween(buttonTween, false);
		controller.Callback = OnFinishAnimation;
		controller.AnimationSequence();
	}

	void OnFinishAnimation()
	{
		UISupporter.SetEnableButtonTween(buttonTween, true);
	}
}
