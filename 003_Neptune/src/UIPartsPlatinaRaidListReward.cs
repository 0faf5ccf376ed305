/*
 * Displays one reward slot of a raid boss: its icon, its name, its quantity and which success tier
 * it belongs to. Setting RewardData redraws all of these through ApplyParam.
 */
using UnityEngine;


/// <summary>
/// プラチナレイド一覧
/// </summary>
public class UIPartsPlatinaRaidListReward : UIPartsObjectSkelton
{
	[SerializeField] private UITexture Texture_ItemImage;
	[SerializeField] private UILabel Label_ItemName;
	[SerializeField] private UILabel Label_ItemNum;
	[SerializeField] private UIToggleGroup Toggle_Success;

	public PlatinaRaidbossRewardData RewardData
	{
		get
		{
			return rewardData;
		}
		set
		{
			rewardData = value;
			ApplyParam();
		}
	}
	private void ApplyParam()
	{
		// The icon arrives later in the callback, so the previous texture stays visible until
		// loading finishes.
		RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync( RewardData.AssetValue, ( x ) =>
		{
			Texture_ItemImage.mainTexture = x;
		} );
		Label_ItemName.text = masterDataManager.Instance.GetItemData( RewardData.AssetValue ).ItemTitle;
		// For example, an AssetNum of 3 shows "×3".
		Label_ItemNum.text = "×" + RewardData.AssetNum.ToString();
		Label_ItemName.text = AssetSupport.GetRewardName( RewardData.AssetCategoryId, RewardData.AssetValue );

		// FirstAttack selects toggle 0 and FirstAttackOver selects toggle 1; any other reward type
		// leaves the toggle index unchanged.
		if( RewardData.RewardType == PlatinaRaidbossRewardData.eRewardType.FirstAttack )
		{
			Toggle_Success.indexValue = 0;
		}
		else if( RewardData.RewardType == PlatinaRaidbossRewardData.eRewardType.FirstAttackOver )
		{
			Toggle_Success.indexValue = 1;
		}
	}

	private PlatinaRaidbossRewardData rewardData;
}
