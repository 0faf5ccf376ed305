using System;
using Galvitia;

/// <summary>
/// API要求 [ギルド参加申請決定拒否]
/// </summary>
public class APIRequestTeamRecruitMemberApply : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0032"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamSolicitingApply); } }

    /// <summary>
    /// 対象ギルドID
    /// </summary>
    public int teamId;  // teamId - ギルドID
    /// <summary>
    /// 検査結果フラグ
    /// </summary>
    public int check;  // check - 検査結果フラグ
    /// <summary>
    /// 決定操作フラグ [初期値：2][0=拒否, 2=承認]
    /// </summary>
    public int decide = 2;  // decide - 決定操作フラグ

}
