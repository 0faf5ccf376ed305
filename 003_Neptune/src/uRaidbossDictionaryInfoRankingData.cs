/// <summary>
/// ランキング想定仮獲得データ
/// </summary>
public class uRaidbossDictionaryInfoRankingData : APIResponseBase
{
	/// <summary>
	/// Provisional ranking result used to show what the player would earn.
	/// </summary>
	public int              leagueId;              //! 討伐リーグID
	public int              damage;               //! 与ダメージ
	public string           defeatRank;           //! 討伐ランク
	public int              point;                //! ポイント
}
