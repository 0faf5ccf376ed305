/*
 * Shows a defeat reward line, with the reward name and quantity in yellow, and loads its icon
 * asynchronously. SetActiveLine shows or hides the separator line. RewardData must be set before
 * SetParam.
 */
using UnityEngine;
using System;

/// <summary>
/// バトルリザルト後の報酬情報表示部品
/// </summary>
public class UIPartsRaidBossBattleResultInfo : UIPartsObjectSkelton 
{
	[SerializeField]
	private UITexture					textureItem										= null;

	[SerializeField]
	private UILabel						labelRewardMessage								= null;

	[SerializeField]
	private UISprite					spriteLine										= null;

	[System.NonSerialized]
	public RaidbossData					RaidData;

	[System.NonSerialized]
	public uRewardListData				RewardData;

	public void SetParam()
	{
		if (labelRewardMessage)
		{
			labelRewardMessage.text = "討伐成功報酬\n[ffff00]" + RewardData.GetRewardName() + "×" + string.Format("{0}", RewardData.AssetNum) + "[-]を獲得！";
		}

		if (textureItem)
		{
			RewardData.GetRewardTexture(textureItem, (tex) =>
			{
				textureItem.mainTexture = tex;
			});
		}
	}

	/// <summary>
	/// Hides the line by alpha only, so the sprite stays active and keeps its place.
	/// </summary>
	public void SetActiveLine( bool Active )
	{
		if (spriteLine != null)
		{
			if (Active)
			{
				spriteLine.alpha = 1f;
			}
			else
			{
				spriteLine.alpha = 0f;
			}
		}
	}
}
