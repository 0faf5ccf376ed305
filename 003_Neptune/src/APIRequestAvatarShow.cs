using System;

/// <summary>
/// API要求 [090306 アバター表示済み登録] 新規獲得アバターのNEWを消化する
/// </summary>
public class APIRequestAvatarShow : APIRequestBase
{
	public override string activityId { get { return "090306"; } }
	public override Type responseType { get { return typeof(APIResponseAvatarShow); } }

	/// <summary>
	/// 表示したジョブアバターID
	/// </summary>
	public int jobAvatarId;
}
