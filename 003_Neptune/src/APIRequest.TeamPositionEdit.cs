using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// API要求 [ギルドポジション編集]
/// </summary>
public class APIRequestTeamPositionEdit : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0106"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTeamPositionEdit); } }

    /// <summary>
    /// Sent as-is; the response step reads the target user and position back from the shared
    /// parameter instead.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public int targetUserId;  // targetUserId - 対象ユーザID
    public int position;  // position - ポジションID
    public int check;  // check - 編成確認フラグ
	/// <summary>
	/// リクエスト要求の直前に行う処理を記述 
	/// </summary>
	public override void PreProc()
	{
		// A fresh parameter object replaces any earlier one, so the response step only sees values
		// from this request.
		masterDataManager.Parameter = new APIAccessParameter();
		masterDataManager.Parameter.m_nTeamTargetUserId = targetUserId;
		masterDataManager.Parameter.m_nTeamPosition = position;
	}

}

/// <summary>
/// API応答 [ギルドポジション編集]
/// </summary>
public class APIResponseTeamPositionEdit : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
        // Captured once so the Find predicate reads the target user set in PreProc.
        APIAccessParameter accessParam = masterDataManager.Parameter;

        // Find returns null if the target user is not in the cached member list, which would throw
        // here.
        masterDataManager.Instance.UserTeamInfo.memberList.Find(x => x.userId == accessParam.m_nTeamTargetUserId).battlePosition = masterDataManager.Parameter.m_nTeamPosition;
	}

}
