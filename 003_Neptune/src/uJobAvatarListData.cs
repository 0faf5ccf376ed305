using System.Collections.Generic;

/// <summary>
/// ユーザージョブアバター情報クラス.
/// </summary>
public class uJobAvatarListData : APIResponseBase
{
	/// <summary>
	/// クラスID.
	/// </summary>
	public int jobId;
	/// <summary>
	/// クラスアバターIDリスト.
	/// </summary>
	public List<int> jobAvatarIdList;
}
