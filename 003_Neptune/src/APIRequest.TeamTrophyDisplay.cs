using System;
using Galvitia;

/// <summary>
/// API要求 [ギルドトロフィー表示有無処理]
/// </summary>
public class APIRequestTeamTrophyDisplay : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0105"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return null; } }

    /// <summary>
    /// No response body; the display flag is sent and nothing local is updated.
    /// </summary>
    public int teamId;  // teamId - ギルドID
    public int trophyId;  // trophyId - ギルドトロフィーID
    public int displayFlg;  // displayFlg - 表示フラグ
    public int check;  // check - チェック値

}
