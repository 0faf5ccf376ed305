using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ユーザー募集情報一覧]
/// </summary>
public class APIRequestTeamUserRecruitList : APIRequestBase
{
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0015"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamUserRecruitList); } }

    /// <summary>
    /// ページ数 [0～][tm_team_recruit ギルド募集]
    /// </summary>
    public Nullable<int> page;
    /// <summary>
    /// 検索条件 [tm_team_recruit ギルド募集]
    /// </summary>
    public Dictionary<string, object> search;
    /// <summary>
    /// 表示件数 [0～]
    /// </summary>
    public Nullable<int> limit;
    /// <summary>
    /// 取得開始位置 [0～]
    /// </summary>
    public Nullable<int> offset;

}
