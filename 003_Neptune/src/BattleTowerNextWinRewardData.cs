/// <summary>
/// Carries one win-count reward: its id, win count and granted asset.
/// </summary>
public class BattleTowerNextWinRewardData : APIResponseBase
{
	public int battleTowerWinCountRewardId;
	public int winCount;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
}
