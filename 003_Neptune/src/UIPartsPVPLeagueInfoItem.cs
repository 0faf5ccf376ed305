/*
 * Shows one league rank's icon, loaded asynchronously, together with its name looked up in
 * MasterBattleRankList.
 */
using UnityEngine;

public class UIPartsPVPLeagueInfoItem : MonoBehaviour
{
	[SerializeField]
	private UITexture textureRank;

	[SerializeField]
	private UILabel labelRank;

	public void Boot(int rank)
	{
		RsSingleton<RsAssetManager>.Instance.LoadLeagueRankOrgIconAsync(rank, delegate(Texture2D x)
		{
			textureRank.mainTexture = x;
		});
		string labelRank = null;
		BattleTowerRankData battleTowerRankData = masterDataManager.Instance.MasterBattleRankList.Find((BattleTowerRankData x) => x.Rank == rank);
		if (battleTowerRankData != null)
		{
			labelRank = battleTowerRankData.RankName;
		}
		// When no entry matches the rank, the label text is set to null.
		this.labelRank.text = labelRank;
	}
}
