/// <summary>
/// Offence-side rank-up history row. The topic uses the up message only for Win and the keep
/// message otherwise, formatted with the rank name for data.userStatus.rank. A rank missing from
/// master data leaves the topic empty, and the shared setup then hides it.
/// </summary>
public class UIPartsPVPHistoryItemRaiseOffence : UIPartsPVPHistoryItemBase
{
	public void Boot(uBattleTowerBattle data)
	{
		if (data == null)
		{
			return;
		}
		string textTopic = string.Empty;
		bool isWin = data.result.total == uBattleTowerBattleResult.eResult.Win;
		string eTEXT = "PVP_HISTORY_RAISE_KEEP";
		if (isWin)
		{
			eTEXT = "PVP_HISTORY_RAISE_UP";
		}
		BattleTowerRankData battleTowerRankData = masterDataManager.Instance.GetBattleTowerRankData(data.userStatus.rank);
		if (battleTowerRankData != null)
		{
			textTopic = string.Format(masterDataManager.Instance.MessageForKey(eTEXT), battleTowerRankData.RankName);
		}
		_Boot(data, textTopic);
	}
}
