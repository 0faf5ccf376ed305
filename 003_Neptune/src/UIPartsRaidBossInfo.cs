/*
 * Fills one reward row from RaidbossRewardData: a title picked by count target and count type, the
 * quantity, an icon loaded by asset category and value, and the reward name. RewardData must be
 * set before SetParam, and each field is written only if it is assigned.
 */
using UnityEngine;
using System;

/// <summary>
/// 報酬表示部品
/// </summary>
public class UIPartsRaidBossInfo : UIPartsObjectSkelton 
{
	[SerializeField]
	private UITexture Texture_Item = null;		//!< アイテム情報

	[SerializeField]
	private UILabel Label_RewardTitle = null;	//!< 報酬タイトル

	[SerializeField]
	private UILabel Label_ItemName = null;		//!< アイテム名情報

	[SerializeField]
	private UILabel Label_ItemNum = null;		//!< アイテムの数量

	public bool IsRareraid = false;

	public RaidbossRewardData RewardData = null; //!< 報酬情報

    /// <summary>
    /// パラメータ設定
    /// </summary>
    public void SetParam()
	{
		if (Label_RewardTitle != null)
		{
			// A discoverer reward of Match type reads "{Count}回討伐報酬" for a rare raid (Count 5
			// gives "5回討伐報酬") and a fixed target text otherwise; other discoverer types read
			// "発見者報酬". Targets other than these two leave the title unchanged.
			switch (RewardData.CountTarget)
			{
				case RaidbossRewardData.eCountTarget.Discoverer:	// 発見者報酬
					if ( RewardData.CountType == RaidbossRewardData.eCountType.Match )
					{
						if ( this.IsRareraid )
						{
							Label_RewardTitle.text = string.Format("{0}回討伐報酬",RewardData.Count);			
						}
						else
						{
							Label_RewardTitle.text = string.Format("目標撃退数報酬");
						}
					}
					else
					{
						Label_RewardTitle.text = "発見者報酬";	
					}
					
					break;
				case RaidbossRewardData.eCountTarget.Participant:	// 参加報酬
					Label_RewardTitle.text = "参加報酬";
					break;
			}
		}
		
		if ( Label_ItemNum != null )
		{
			Label_ItemNum.text = string.Format("{0}",RewardData.AssetNum);
		}

		if (Texture_Item != null)
		{
            AssetSupport.LoadAsync(Texture_Item, RewardData.AssetCategoryId, RewardData.AssetValue, (tex) => {
                Texture_Item.mainTexture = tex;
                }, null, null, 0, true);
		}

		if (Label_ItemName != null)
		{
			Label_ItemName.text = AssetSupport.GetRewardName(RewardData.AssetCategoryId,RewardData.AssetValue);
		}
	}
}
