/// <summary>
/// Pairs a rank with the number of users counted at it.
/// </summary>
public class uBattleTowerUserAnalysisData : APIResponseBase
{
	public int rank { get; set; }

	public int userCount { get; set; }
}
