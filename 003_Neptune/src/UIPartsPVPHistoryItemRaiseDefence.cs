/// <summary>
/// Defence-side rank-up history row. The topic uses the keep message unless the result is Lose, and
/// it is formatted with the rank name for data.userStatus.rank. If that rank has no master data,
/// the topic stays empty and the shared setup hides it.
/// </summary>
public class UIPartsPVPHistoryItemRaiseDefence : UIPartsPVPHistoryItemBase
{
	public void Boot(uBattleTowerBattle data)
	{
		if (data == null)
		{
			return;
		}
		string textTopic = string.Empty;
		bool isRankKept = data.result.total != uBattleTowerBattleResult.eResult.Lose;
		string eTEXT = "PVP_HISTORY_RAISE_DOWN";
		if (isRankKept)
		{
			eTEXT = "PVP_HISTORY_RAISE_KEEP";
		}
		BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(data.userStatus.rank);
		if (battleTowerRankData != null)
		{
			textTopic = string.Format(masterDataManager.Instance.MessageForKey(eTEXT), battleTowerRankData.RankName);
		}
		_Boot(data, textTopic);
	}
}
