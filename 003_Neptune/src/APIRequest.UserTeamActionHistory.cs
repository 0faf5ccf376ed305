using System;
using Galvitia;

/// <summary>
/// API要求 [ギルド活動履歴]
/// </summary>
public class APIRequestTeamUserActionHistory : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0107"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamUserActionHistory); } }

}
