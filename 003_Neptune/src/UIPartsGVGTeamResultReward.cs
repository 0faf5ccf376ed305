/*
 * Shows one team-result reward: a title, an asset summary, and a double-reward marker that is
 * suppressed for one fixed description.
 */
using UnityEngine;

public class UIPartsGVGTeamResultReward : MonoBehaviour
{
	[SerializeField]
	UILabel Label_RewardTitle;
	
	[SerializeField]
	UIViewAssetSummary View_AssetSummary;

	[SerializeField]
	GameObject Obj_Reward_x2;

	/// <summary>
	/// Always returns true; _reward must be non-null, since several fields are read from it.
	/// </summary>
	public bool SetData(uGuildbattleTeamResultReward _reward, bool _x2)
	{
		if(Label_RewardTitle)
		{
			Label_RewardTitle.text = _reward.description;
		}

		if (View_AssetSummary) {
			View_AssetSummary.AssetNum = _reward.assetNum;
			View_AssetSummary.AssetCategoryId = _reward.assetCategoryId;
			View_AssetSummary.AssetValue = _reward.assetValue;
		}

		if (Obj_Reward_x2) 
		{
			// A reward whose description equals this fixed string never shows the x2 marker,
			// whatever _x2 is.
			if (_reward.description == "参戦報酬")
            {
				_x2 = false;
			}
			Obj_Reward_x2.SetActive(_x2);
		}
		
		return true;
	}
}
