/// <summary>
/// 巡回ミッション開始
/// </summary>
public class uDailyQuestMissionStart : APIResponseBase {
	/// <summary>
	/// Public parameterless constructor for JSON deserialization.
	/// </summary>
	public uDailyQuestMissionStart() {}

	/// <summary>
	/// クエストミッション更新情報
	/// </summary>
	public uQuestMissionResultData missionResult { get; set; }
}
