using System;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.GZip;
using Galvitia;

/// <summary>
/// API要求 [ギルド勧誘・募集一覧]
/// </summary>
public class APIRequestTeamRecruitList : APIRequestBase
{
	
	/// <summary>
	/// アクティビティID
	/// </summary>
	public override string activityId { get { return "TM0019"; } }
	/// <summary>
	/// レスポンスのデータ型
	/// </summary>
	public override Type responseType { get { return typeof(uTeamRecruitList); } }

    /// <summary>
    /// ページ数 [0～][tm_team_recruit ギルド募集]
    /// </summary>
    public Nullable<int> page;
    /// <summary>
    /// 検索条件 [tm_team_recruit ギルド募集]
    /// </summary>
    public Dictionary<string, object> search;
    /// <summary>
    /// ギルドタイプビットフラグ [並列][ギルドタイプ]
    /// </summary>
    public Nullable<int> guildTypeBit;
    /// <summary>
    /// 表示件数 [0～]
    /// </summary>
    public Nullable<int> limit;
    /// <summary>
    /// 取得開始位置 [0～]
    /// </summary>
    public Nullable<int> offset;

}
