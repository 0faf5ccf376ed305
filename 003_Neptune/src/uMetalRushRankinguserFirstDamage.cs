/// <summary>
/// 先ダメランキング情報クラス
/// </summary>
public class uMetalRushRankinguserFirstDamage : APIResponseBase
{
	/// <summary>
	/// 先ダメ順位.
	/// </summary>
	public int rank;

	/// <summary>
	/// 先ダメ点数.
	/// </summary>
	public int score;
}
