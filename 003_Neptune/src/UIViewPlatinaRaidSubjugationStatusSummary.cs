/*
 * Shows a platinum raid boss's image, name, success and great-success rewards, and kill count.
 * Assigning UserRaidData stores the progress data and redraws at once through ApplyParam.
 * ApplyParam looks up the boss and its reward list in masterDataManager by the progress data's
 * raidbossId, then fills each widget that is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIViewPlatinaRaidSubjugationStatusSummary : MonoBehaviour {

	//プラチナボスのサムネイル
	[SerializeField] protected UITexture	textureRaidImage;
	//名前表示
	[SerializeField] protected UILabel		labelRaidName;
	[SerializeField] protected UITexture	textureGreatSuccessItem;
	[SerializeField] protected UITexture	textureSuccessItem;
	[SerializeField] protected UILabel		labelGreatSuccessItemName;
	[SerializeField] protected UILabel		labelSuccessItemName;
	[SerializeField] protected UILabel		labelGreatSuccessItemNum;
	[SerializeField] protected UILabel		labelSuccessItemNum;
	[SerializeField] protected UILabel		labelTotalKillNum;

	private uRaidbossProgressData userRaidData = null;
	public uRaidbossProgressData UserRaidData
	{
		get{ return userRaidData; }
		set
		{
			// The value must not be null, since ApplyParam reads its raidbossId straight away.
			userRaidData = value;
			ApplyParam();
		}
	}
	protected void ApplyParam()
	{
		PlatinaRaidbossData platinaboss	= masterDataManager.Instance.GetPlatinaRaidbossDataByRaidbossId(userRaidData.raidbossId);

		//	特別な解禁条件無しでの入手アイテム
		List<PlatinaRaidbossRewardData> platinaBossReward = masterDataManager.Instance.GetPlatinaRaidbossRewardListGroupRaidbossId(platinaboss.PlatinaRaidbossId);
		// The list must hold one reward of each type. List.Find returns null when none matches,
		// and the textures and labels below read these fields without a check.
		PlatinaRaidbossRewardData rewardFirstAttackOver	= platinaBossReward.Find(x => x.RewardType == PlatinaRaidbossRewardData.eRewardType.FirstAttackOver);
		PlatinaRaidbossRewardData rewardFirstAttack		= platinaBossReward.Find(x => x.RewardType == PlatinaRaidbossRewardData.eRewardType.FirstAttack);

		//画像設定
		if( textureRaidImage )
		{
			// Only boss ids 1 and 2 set an image, each with its own position and resource; any
			// other id leaves the texture as it was.
			if(platinaboss.PlatinaRaidbossId == 1)
			{
				textureRaidImage.gameObject.transform.localPosition = new Vector2(-14,42);
				textureRaidImage.mainTexture = (Texture2D)Resources.Load("Images/Single/Subjugation_PlatinumBoss_SMALL", typeof(Texture2D));
			}
			else if(platinaboss.PlatinaRaidbossId == 2)
			{
				textureRaidImage.gameObject.transform.localPosition = new Vector2(-4,20);
				textureRaidImage.mainTexture = (Texture2D)Resources.Load("Images/Single/Subjugation_PlatinumBoss_BIG", typeof(Texture2D));
			}
		}

		if( labelRaidName	)
		{
			labelRaidName.text = platinaboss.RaidData.RaidbossName;
		}
		//グレイトサクセスダイアログ用テクスチャ
		if(textureGreatSuccessItem)
		{
			AssetSupport.LoadAsync(textureGreatSuccessItem, rewardFirstAttackOver.AssetCategoryId, rewardFirstAttackOver.AssetValue, (Texture2D x) => 
				{
					textureGreatSuccessItem.mainTexture = x;
				}, null);
		}
		//サクセスダイアログ用テクスチャ
		if (textureSuccessItem)
		{
			AssetSupport.LoadAsync(textureSuccessItem, rewardFirstAttack.AssetCategoryId, rewardFirstAttack.AssetValue, (Texture2D x) =>
				{
					textureSuccessItem.mainTexture = x;
				}, null);
		}
		//グレイトサクセス
		if(labelGreatSuccessItemName)
		{
			labelGreatSuccessItemName.text = AssetSupport.GetRewardName(
				rewardFirstAttackOver.AssetCategoryId, rewardFirstAttackOver.AssetValue);
		}
		//サクセス
		if(labelSuccessItemName)
		{
			labelSuccessItemName.text =  AssetSupport.GetRewardName(
				rewardFirstAttack.AssetCategoryId, rewardFirstAttack.AssetValue);
		}
		//グレイトサクセスポイント
		if(labelGreatSuccessItemNum)
		{
			// The count is prefixed with ×, so an AssetNum of 3 shows as ×3.
			labelGreatSuccessItemNum.text = "×" +  rewardFirstAttackOver.AssetNum;
		}
		//サクセスポイント
		if(labelSuccessItemNum)
		{
			labelSuccessItemNum.text = "×" + rewardFirstAttack.AssetNum;
		}
		//撃破回数
		if(labelTotalKillNum)
		{
			// The total kill count is the winCount of the progress data.
			labelTotalKillNum.text = userRaidData.winCount.ToString();
		}
	}
}
