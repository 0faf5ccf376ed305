using Network;
using GameDataEnums;

/// <summary>
/// ギルド役職情報取得
/// </summary>
public class uTeamRoleInfo : APIResponseBase
{
	/// <summary>
	///  チーム一覧
	/// </summary>
	public uTeamData teamData = null;

	/// <summary>
	///  役職一覧
	/// </summary>
	public uTeamUserRoleData teamUserData = null;

	/// <summary>
	/// Role ids match uTeamMemberList.teamRoleId; ordinary members (4) have no entry.
	/// </summary>
	public enum e_TeamRole
	{
		MASTER = 1,
		SUB_MASTER = 2,
		SUB_MASTER2 = 3,
	}
	
	public override void DumpLog()
	{
		base.DumpLog();
	}
}

/// <summary>
/// ギルド役職情報
/// </summary>
public class uTeamUserRoleData : APIResponseBase
{
	/// <summary>
	///  チームユーザーID
	/// </summary>
	public int teamUserId = 0;

	/// <summary>
	///  チームID
	/// </summary>
	public int teamId = 0;

	/// <summary>
	///  役職ID
	/// </summary>
	public int teamRoleId = 0;

	/// <summary>
	///  ユーザーID
	/// </summary>
	public int userId = 0;
	
	/// <summary>
	///  累積集金額
	/// </summary>
	public int teamPoint = 0;
	
	/// <summary>
	///  寄付集金高
	/// </summary>
	public int investmentMoney = 0;
	
	/// <summary>
	///  団員番号
	/// </summary>
	public int executiveNumber = 0;

	/// <summary>
	///  最終チームTOPアクセス
	/// </summary>
	public string lastTeamTopAccessDatetime = "";

	/// <summary>
	///  未読掲示板数
	/// </summary>
	public int bbsNewCount = 0;

	/// <summary>
	/// Filled from the server and not read in these types.
	/// </summary>
	public bool substitureFlg = false;

	/// <summary>
	///  ギルバトポ
	/// </summary>
	public int guildbattlePoint = 0;

	/// <summary> バトルポジション(1:前衛, 2:後衛) </summary>
	public eBattlePosition battlePosition;

	public string nickname = "";

	/// <summary>
	/// Matches the battle position values sent by the server.
	/// </summary>
	public enum eBattlePosition
	{
		NONE    = 0,
		FRONT   = 1,
		BACK    = 2,
	}

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
