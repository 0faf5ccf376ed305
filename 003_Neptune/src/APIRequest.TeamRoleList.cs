using System;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;
using UnityEngine;

/// <summary>
/// API要求 [メンバーロール一覧]
/// </summary>
public class APIRequestTeamRoleList : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0020"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamRoleList); } }

    /// <summary>
    /// ギルドID
    /// </summary>
    public Nullable<int> teamId;

}
