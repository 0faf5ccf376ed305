/// <summary>
/// ギルバトHistory所属チームスケジュール
/// </summary>
public class uGuildbattleTeamHistorySchedule : APIResponseBase
{
    /// <summary>
    /// Times are kept as received strings; nothing here parses them.
    /// </summary>
    public string startTime;
    public string endTime;
    public int guildbattleLeagueId;
    public int guildbattleScheduleId;
    public int rank;
    public int grandprixEventId;
}
