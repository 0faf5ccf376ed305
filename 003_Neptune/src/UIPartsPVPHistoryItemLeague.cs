/*
 * League-battle history row: builds an optional points topic, runs the shared setup, then loads
 * the league icon for the rank held before the battle.
 */
using UnityEngine;

public class UIPartsPVPHistoryItemLeague : UIPartsPVPHistoryItemBase
{
	[SerializeField]
	private UITexture textureMyLeagueIcon;

	public void Boot(uBattleTowerBattle data)
	{
		if (data == null)
		{
			return;
		}
		string textTopic = null;
		// The topic appears only for attack history with positive points; otherwise the null topic
		// turns the topic toggle off.
		if (data.tougiPt > 0 && isAttackHistory)
		{
			textTopic = string.Format(masterDataManager.Instance.MessageForKey("PVP_HISTORY_POINT"), data.tougiPt);
		}
		_Boot(data, textTopic);
		if ((bool)textureMyLeagueIcon)
		{
			BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(data.beforeRank);
			if (battleTowerRankData != null)
			{
				RsSingleton<RsAssetManager>.Instance.LoadLeagueRankIconAsync(battleTowerRankData.Rank, delegate(Texture2D x)
				{
					textureMyLeagueIcon.mainTexture = x;
				});
			}
		}
	}
}
