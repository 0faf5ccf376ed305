/// <summary>
/// メタルラッシュクエスト進捗ステータス情報クラス
/// </summary>
public class uMetalRushRankingStatus : APIResponseBase
{
	/// <summary>
	/// 最大勝ち数.
	/// </summary>
	public int maxWin;

	/// <summary>
	/// 現在の勝ち数.
	/// </summary>
	public int nowWin;

	/// <summary>
	/// 累計ポイント.
	/// </summary>
	public int point;

	/// <summary>
	/// 累計勝利数.
	/// </summary>
	public int win;

	/// <summary>
	/// 累計敗北数.
	/// </summary>
	public int lose;

}
