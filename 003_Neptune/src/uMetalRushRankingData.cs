/// <summary>
/// 	メタルラッシュクエストランキング情報クラス.
/// </summary>
public class uMetalRushRankingData : APIResponseBase
{
	/// <summary>
	/// ユーザーID.
	/// </summary>
	public int userId;

	/// <summary>
	/// ユーザー情報.
	/// </summary>
	public uMetalRushRankingUserData userData;

	/// <summary>
	/// メタルラッシュクエスト進捗ステータス情報.
	/// </summary>
	public uMetalRushRankingStatus status;

	/// <summary>
	/// 先ダメランキング情報.
	/// </summary>
	public uMetalRushRankinguserFirstDamage userFirstDamageRank;

	/// <summary>
	/// 獲得ポイント.
	/// </summary>
	public int point;

	/// <summary>
	/// 順位.
	/// </summary>
	public int ranking;

	/// <summary>
	/// 撃破したキング数
	/// </summary>
	public int kingEggCount;
}
