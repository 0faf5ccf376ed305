using Network;
using GameDataEnums;

/// <summary>
/// チーム募集情報取得
/// </summary>
public class uTeamRecruit : APIResponseBase
{
	/// <summary>
	///  募集内容
	/// </summary>
	public uTeamRecruitData teamRecruitData = null;
	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached recruit data; teamRecruitData may be null.
		masterDataManager.Instance.UserTeamRecruit = this;
	}
}

/// <summary>
/// チーム募集情報
/// </summary>
public class uTeamRecruitData : uTeamData
{
	/// <summary>
	///  チーム勧誘ID
	/// </summary>
	public int teamRecruitId = 0;
	
	/// <summary>
	/// The alias gives the display label for each level bracket; NONE means not set.
	/// </summary>
	public enum eLevelRangeType
	{
		[RsEnumAlias("未設定")]
		NONE = 0,
		[RsEnumAlias("1〜10")]
		CATEGORY1 = 1,
		[RsEnumAlias("11〜30")]
		CATEGORY2 = 2,
		[RsEnumAlias("31〜50")]
		CATEGORY3 = 3,
		[RsEnumAlias("51〜100")]
		CATEGORY4 = 4,
		[RsEnumAlias("101〜150")]
		CATEGORY5 = 5,
		[RsEnumAlias("151〜200")]
		CATEGORY6 = 6,
		[RsEnumAlias("201〜")]
		CATEGORY7 = 7,
	};
	
	/// <summary>
	///  希望の参戦時間１	（GuildConst.baseTimeIdxと同じ）
	/// </summary>
	public int battleStartTime1 = 0;
	
	/// <summary>
	///  希望の参戦時間２
	/// </summary>
	public int battleStartTime2 = 0;

	/// <summary>
	/// チーム勧誘のコメント
	/// </summary>
	public string recruitComment = "";
	
	/// <summary>
	/// チーム名
	/// </summary>
	public string teamName = "";
	
	/// <summary>
	///  参戦回数
	/// </summary>
	public int battleCount = 0;
	
	/// <summary>
	/// チーム追加人数（チームレベル8以降）
	/// </summary>
	public int additionalMember = 0;
	
	/// <summary>
	/// チームメンバー人数
	/// </summary>
	public int memberCount = 0;
	
	/// <summary>
	/// ギルドバトルリーグID
	/// </summary>
	public int guildbattleLeagueId = 0;

	/// <summary>
	///  ギルバトランキング
	/// </summary>
	public int rank = 0;
	
	/// <summary>
	///  主戦力評価
	/// </summary>
	public int totalStatusRangeId = 0;
	
	/// <summary>
	///  ギルドレベルランキング
	/// </summary>
	public int teamRanking = 0;
	
	/// <summary>
	///  ギルド管理者
	/// </summary>
	public uUserStatusData userData = null;
	
	/// <summary>
	///   更新日時
	/// </summary>
	public string updateTime = "";
	
	/// <summary>
	///   総ステータス平均
	/// </summary>
	public int totalStatusAve = 0;
	
	/// <summary>
	///   公開フラグ
	/// </summary>
	public int openFlg = 0;

	/// <summary>
	/// Redeclares inherited fields such as this one, hiding the uTeamData versions; base-typed code
	/// reads the other copy.
	/// </summary>
	public int teamAcceptRookieFlg = 0;
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
