/// <summary>
/// A user's rank-status counters: wins, losses, draws, current and max continuous wins, challenging
/// and challenged splits, and rank; continuousChallengedWin is a plain field, while the rest are
/// properties.
/// </summary>
public class uBattleTowerUserRankStatusData : APIResponseBase
{
	public int continuousChallengedWin;

	public int userId { get; set; }

	public int win { get; set; }

	public int lose { get; set; }

	public int draw { get; set; }

	public int continuousWin { get; set; }

	public int maxContinuousWin { get; set; }

	public int challengingWin { get; set; }

	public int challengingLose { get; set; }

	public int challengingDraw { get; set; }

	public int challengedWin { get; set; }

	public int challengedLose { get; set; }

	public int challengedDraw { get; set; }

	public int rank { get; set; }
}
