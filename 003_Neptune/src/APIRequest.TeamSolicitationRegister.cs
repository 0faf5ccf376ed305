using System;
using Galvitia;

/// <summary>
/// API要求 [ギルド招待依頼]
/// </summary>
public class APIRequestTeamSolicitationRegister : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0010"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(APIResponseTeamSolicitationRegister); } }

    /// <summary>
    /// Inviter's guild and invited user; the response carries only a result code.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public int targetUserId;  // targetUserId - 対象ユーザーID
    public int check;  // check - 編成確認フラグ

}

/// <summary>
/// API応答 [ギルド招待依頼]
/// </summary>
public class APIResponseTeamSolicitationRegister : APIResponseBase
{
	/// <summary>
	/// レスポンスを読み取ったあと、必要な局面でのみ実行される 
	/// </summary>
    /// <param name="activityId">アクティビティID</param>
	public override void PostProc(string activityId)
	{
		// No local state changes on invite; only the result code is kept.
		result = result;
	}

    /// <summary>
    /// Result code for TM0010; callers interpret its values.
    /// </summary>
    public int result;  // TM0010 ギルド招待依頼

}
