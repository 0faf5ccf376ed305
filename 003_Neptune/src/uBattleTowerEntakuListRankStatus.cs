/// <summary>
/// Per-rank record for one user: win, loss and draw counts, current and max continuous wins,
/// continuous challenged wins, and challenging and challenged splits.
/// </summary>
public class uBattleTowerEntakuListRankStatus : APIResponseBase
{
	public int battleTowerUserRankStatusId;
	public int userId;
	public int rank;
	public int win;
	public int continuousWin;
	public int maxContinuousWin;
	public int continuousChallengedWin;
	public int lose;
	public int draw;
	public int challengingWin;
	public int challengingLose;
	public int challengingDraw;
	public int challengedWin;
	public int challengedLose;
	public int challengedDraw;
}
