using System;

/// <summary>
/// API要求 [090004 ジョブ表示済み登録] 新規獲得ジョブのNEWを消化する
/// </summary>
public class APIRequestJobShow : APIRequestBase
{
	public override string activityId { get { return "090004"; } }
	public override Type responseType { get { return typeof(APIResponseJobShow); } }

	/// <summary>
	/// 表示したジョブID
	/// </summary>
	public int jobId;
}
