/*
 * Fills one row of the damage ranking from RankingData: score and rank with thousands separators,
 * the nickname, and an avatar icon loaded asynchronously by job avatar id. Unassigned labels and
 * the texture are skipped. The player's own row gets gold and blue sprites instead of the default
 * footer and black ones.
 */
using UnityEngine;

/// <summary>
/// ダメージが大きかった人のランキング(リザルト時参照)
/// </summary>
public class UIPartsRaidDamageRanking : UIPartsObjectSkelton
{
	[SerializeField]
	private UILabel labelDamage = null;

	[SerializeField]
	private UITexture textureAvatar = null;

	[SerializeField]
	private UILabel labelRanking = null;

	[SerializeField]
	private UILabel labelNickname = null;

	[SerializeField]
	private UISprite spritePanel = null;

	[SerializeField]
	private UISprite spriteInner = null;

	public uRaidbossAttackResultDamageRankingData RankingData;

	public bool IsOwn = false;
	
    /// <summary>
    /// UI上の表示を実際にRankingDataに合わせて変更する
    /// </summary>
	public void ApplyParam()
	{
		if (labelDamage)
		{
			labelDamage.text = string.Format("{0:#,0}", RankingData.score);
		}

		if (textureAvatar)
		{
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(RankingData.jobData.jobAvatarId, (tex) => textureAvatar.mainTexture = tex);
		}

		if (labelRanking)
		{
			labelRanking.text = string.Format("{0:#,0}", RankingData.rank);
		}

		if (labelNickname)
		{
			labelNickname.text = RankingData.userData.nickname;
		}

		// 自分の順位なら色替え
		if (spriteInner)
		{
			// Only spriteInner is null-checked, so spritePanel must be assigned whenever
			// spriteInner is.
			if ( IsOwn )
			{
				spritePanel.spriteName = "CommonUI01_Panel_Gradiation_Gold";
				spriteInner.spriteName = "CommonUI01_Inner_Trape_Blue_Grade";
			}
			else
			{
				spritePanel.spriteName = "CommonUI01_Panel_Footer02";
				spriteInner.spriteName = "CommonUI01_Inner_Trape_Black_Grade";
			}
		}
	}
}
