/// <summary>
/// One reward entry: its id, win count and the granted asset.
/// </summary>
public class uBattleTowerBattleRewardData : APIResponseBase
{
	public int battleTowerWinCountRewardId;
	public int winCount;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
}
