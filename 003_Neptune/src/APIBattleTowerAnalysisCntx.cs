/// <summary>
/// 対人戦分析前の取得一覧の取得結果
/// </summary>
public class APIBattleTowerAnalysisCntx : APIResponseBase {
	/// <summary>バトルタワーランキング情報ID</summary>
	public int battleTowerScheduleId;
	/// <summary>ランク</summary>
	public int rank;
	/// <summary>ランク名称</summary>
	public string rankName;
	/// <summary>対人戦人数</summary>
	public int userCount;
	/// <summary>制限人数</summary>
	public int limitCount;
	/// <summary>参加者のステータス値の平均</summary>
	public int statusAverage;
	/// <summary>参加者のレベルの平均</summary>
	public int levelAverage;
}
