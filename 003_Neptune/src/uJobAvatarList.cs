using System.Collections.Generic;

/// <summary>
/// クラスアバター図鑑情報応答結果クラス.
/// </summary>
public class uJobAvatarList : APIResponseBase
{

	/// <summary>
	/// ユーザークラスアバター情報リスト.
	/// </summary>
	public List<uJobAvatarListData> userJobAvatar;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Stored as received. Any later lookups read this instance.
		masterDataManager.Instance.UserJobAvatarList = this;
	}
}
