public class uRankingRookieTotalPowerData : APIResponseBase
{
	public int userId;//! ユーザー
	/// <summary>
	/// May be null for players with no guild.
	/// </summary>
	public uTeamData teamData;//! ギルド情報無いかもねー
	public uUserStatusData userData;//! ステータス情報
	public int solicitationFlg;//! 勧誘状態（0:未加入 1:加入済み）
	public int totalStatus;//! ステータス合計値
	public int ranking;//! ランキング情報、0～	ランキング順位または「ランクインして以外の場合0」
}
