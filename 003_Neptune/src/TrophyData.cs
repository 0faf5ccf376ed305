using System;

/// <summary>
/// 称号のマスターデータ.
/// </summary>
[Serializable]
public class TrophyData : response_BASE
{
    public int TrophyId;					// ID
	/// <summary>
	/// The three enum fields keep the enum's int value, so renumbering an existing member changes
	/// how stored rows are read.
	/// </summary>
	public eEventType EventType;			// イベント種別
	public eRankCategory RankCategory;		// ランク（表彰する対象の称号）
	public int ImgId;						// 画像ID
	public eConditionType ConditionType;	// 表彰条件種別
	/// <summary>
	/// Read according to ConditionType: a win-streak count for WinningStreak, a finishing place for
	/// Ranking.
	/// </summary>
	public int ConditionValue;				// 表彰条件の値
	public string TrophyName;				// 称号名
	public string TrophyDetail;				// 称号説明文

	/// <summary>
	/// イベント種別列挙型
	/// </summary>
	public enum eEventType : int
	{
		NONE			= 0,
		FullMoon		= 1,
		SubdueWarfare	= 2,
		GuildBattle		= 3,
		HugeDragonWarfare = 4,
	}

	/// <summary>
	/// ランク（表彰する対象の称号）
	/// </summary>
	public enum eRankCategory : int
	{
		NONE	 = 0,
		/// <summary>
		/// Lower numbers stand for higher ranks, Platina 1 down to Bronze 4.
		/// </summary>
		Platina  = 1,		// プラチナ
		Gold	 = 2,		// ゴールド
		Silver 	 = 3,		// シルバー
		Bronze 	 = 4,		// ブロンズ
	}

	/// <summary>
	/// 表彰条件種別
	/// </summary>
	public enum eConditionType : int
	{
		NONE	  = 0,
		WinningStreak = 1,	// 連勝数
		Ranking   = 2,		// 順位
	}
}
