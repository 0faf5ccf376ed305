/// <summary>
/// ギルバトリーグ
/// </summary>
public class uGuildBattleLeagueDate : APIResponseBase
{
	/// <summary>
	/// Plain league record; only the fields are mapped, with no derived values.
	/// </summary>
	public int guildbattleTeamLeagueId;
	public int guildbattleScheduleId;
	public int guildbattleLeagueId;
	public int rank;
	public int preRank;
	public int teamId;
	public int guildbattlePoint;
}
