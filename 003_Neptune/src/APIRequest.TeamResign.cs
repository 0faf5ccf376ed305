using System;
using Galvitia;
using UnityEngine;

/// <summary>
/// API要求 [ギルド脱退]
/// </summary>
public class APIRequestTeamResign : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0008"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTeamResign); } }

    /// <summary>
    /// ギルドID
    /// </summary>
    public int teamId;  // teamId - ギルドID
    /// <summary>
    /// ユーザーID ギルドの指揮官のみ設定可能
    /// </summary>
    public int userId;  // userId - ユーザーID
    /// <summary>
    /// 編成チェックフラグ
    /// </summary>
    public int check;  // check - 編成確認フラグ

}

/// <summary>
/// API応答 [ギルド脱退]
/// </summary>
public class APIResponseTeamResign : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// Only result 1 counts as a completed resignation; other values leave the cached guild
		// untouched.
		result = result;
        if (result == 1)
        {
            // ギルド情報削除
            masterDataManager.Instance.UserTeamInfo = null;
            // Cleared together with UserTeamInfo so player info and guild cache agree that the
            // user has no guild.
            masterDataManager.Instance.UserStatus.playerInfo.teamId = 0;
        }
	}

    public int result;  // TM0008 ギルド脱退

}
