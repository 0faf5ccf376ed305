/// <summary>
/// ルール情報
/// </summary>
public class uRuleInfotData : APIResponseBase
{
	/// <summary>
	/// Filled from ruleJson keys "1" to "7" by uGuildbattleWeeklyHistory.PostProc.
	/// </summary>
	public int mon;
	public int tue;
	public int wed;
	public int thu;
	public int fri;
	public int sat;
	public int sun;
}
