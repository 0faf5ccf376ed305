/// <summary>
/// 巡回ミッション結果
/// </summary>
public class uDailyQuestMissionResult : APIResponseBase {

	/// <summary>
	/// レイドボスID
	/// </summary>
	public int userRaidbossId { get; set; }

	/// <summary>
	/// クエストミッション更新情報
	/// </summary>
	public uQuestMissionResultData missionResult { get; set; }
}
