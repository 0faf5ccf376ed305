using System;
using Galvitia;

/// <summary>
/// API要求 [ギルドの役職設定/権限譲渡]
/// </summary>
public class APIRequestTeamRoleSet : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0022"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseRequestTeamRoleSet); } }

    /// <summary>
    /// The response step reads the user and role back from the shared parameter, not from these
    /// fields.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public int userId;  // userId - 対象ユーザID
    public int teamRoleId;  // teamRoleId - ギルドロールID
    public int check;  // check - 編成確認フラグ
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		// Reset so PostProc cannot pick up a user or role from an earlier request.
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTeamUserId = userId;
		masterDataManager.Parameter.m_nTeamRoleId = teamRoleId;
	}

}

/// <summary>
/// API応答 [ギルドの役職設定/権限譲渡]
/// </summary>
public class APIResponseRequestTeamRoleSet : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Local role changes happen only on result 1.
		result = result;

        if (result == 1)
        {
            // 正常に権限が渡った場合一時的に役職を再設定する
            uTeamMemberList myTeamList = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Instance.UserStatus.playerInfo.userId);

            // 自分が指揮官で新指揮官に設定することはローカルで取り消し
            if (myTeamList.teamRoleId == 1 && masterDataManager.Parameter.m_nTeamRoleId == 1)
            {
                // Role 1 moves to the target, so the current holder drops to 0 in the cache;
                // without this two members would show role 1.
                myTeamList.teamRoleId = 0;
            }

            // Applied after the self-demotion, so if the target is the player the new role wins.
            uTeamMemberList teamList = masterDataManager.Instance.GetUserTeamInfo(masterDataManager.Parameter.m_nTeamUserId);
            teamList.teamRoleId = masterDataManager.Parameter.m_nTeamRoleId;

        }
	}

    public int result;  // result - 処理結果

}
