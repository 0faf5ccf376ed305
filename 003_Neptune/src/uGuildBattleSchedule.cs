/// <summary>
/// ギルバトスケジュール
/// </summary>
public class uGuildBattleSchedule : APIResponseBase
{
	public int guildbattleScheduleId;
	/// <summary>
	/// Kept as text and parsed with DateTime.Parse where a date is needed.
	/// </summary>
	public string startTime;
	public string endTime;
}
