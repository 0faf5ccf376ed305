using Network;
using GameDataEnums;

/// <summary>
/// 勧誘掲示板情報取得(ギルド用)
/// </summary>
public class uTeamUserRecruit : APIResponseBase
{
	/// <summary>
	///  ユーザー募集データ
	/// </summary>
	public uTeamUserRecruitData userRecruitData = null;

	/// <summary>
	///  PostProc
	/// </summary>
	public override void PostProc (string activityId)
	{
		// Replaces the cached user recruit data.
		masterDataManager.Instance.UserTeamUserRecruit = this;
	}
}

/// <summary>
/// 親睦会情報
/// </summary>
public class uTeamUserRecruitData : APIResponseBase
{
	/// <summary>
	///  親睦会募集ID
	/// </summary>
	public int userRecruitId = 0;
	
	/// <summary>
	///  ユーザーID
	/// </summary>
	public int userId = 0;
	
	/// <summary>
	///  レベルランク
	/// </summary>
	public int level = 0;
	
	/// <summary>
	/// Range ids pick an entry in the search setting lists.
	/// </summary>
	public int levelRangeId = 0;
	
	/// <summary>
	///  戦力ステータス
	/// </summary>
	public int totalStatus = 0;
	
	public int totalStatusRangeId = 0;
	
	/// <summary>
	///  ギルド所属フラグ（1なら無所属で・2なら所属でよね?
	/// </summary>
	public int teamIndependentFlg = 0;
	
	/// <summary>
	///  ギルド（ギルド戦のペース）の指定 searchField1
	/// </summary>
	public int searchField1 = 0;
	
	/// <summary>
	///  イベントペース指定 searchField2
	/// </summary>
	public int searchField2 = 0;
	
	/// <summary>
	///  プレイ時間指定 searchField3
	/// </summary>
	public int searchField3 = 0;
	
	/// <summary>
	///  searchField4
	/// </summary>
	public int searchField4 = 0;
	///  理由 or 言語 searchField5
	public int searchField5 = 0;
	
	/// <summary>
	///  (1種類目)希望のイベント参戦時間１	（GuildConst.battleStartTimeWithNoSetと同じ）
	/// </summary>
	public int battleStartTime1 = 0;
	
	/// <summary>
	///  (2種類目)希望のイベント参戦時間２
	/// </summary>
	public int battleStartTime2 = 0;
	
	/// <summary>
	/// 自分の親睦募集内容
	/// </summary>
	public string appealComment = "";
	
	/// <summary>
	/// ユーザーデータ
	/// </summary>
	public uUserStatusData userData = null;
	
	/// <summary>
	/// ジョブ
	/// </summary>
	public uJobListData userEquipJob = null;
	
	/// <summary>
	/// 攻撃力
	/// </summary>
	public int totalAttack = 0;
	
	/// <summary>
	/// 防御力
	/// </summary>
	public int totalDefense = 0;
	
	/// <summary>
	///  ユーザーが管理してるチーム
	/// </summary>
	public uTeamData teamData = null;
	
	/// <summary>
	/// randomな自己アピール
	/// </summary>
	public string recruitComment = "";
	
	/// <summary>
	///  ギルバトランキング
	/// </summary>
	public int rank = 0;
	
	/// <summary>
	///  公開フラグ, 0:非公開, 1:公開
	/// </summary>
	public int openFlg = 0;
	
	/// <summary>
	/// Slot mapping differs from uTeamData, where gvgPace is searchField3; don't swap the two.
	/// </summary>
	public int gvgPace 		{ get { return searchField1; }}
	public int eventPace 	{ get { return searchField2; }}
	public int playTime 	{ get { return searchField3; }}
	public string gvgPaceStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eGvgPace),gvgPace); } }
	public string eventPaceStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.eEventPace),eventPace); } }
	public string playTimeStr{ get { return GuildConst.GetConstValue(typeof(GuildConst.ePlayTime),playTime); } }
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
