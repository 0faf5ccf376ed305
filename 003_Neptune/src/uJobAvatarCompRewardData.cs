using System.Collections.Generic;

/// <summary>
/// クラスアバター図鑑報酬情報応答結果クラス.
/// </summary>
public class uJobAvatarCompRewardData : APIResponseBase
{
	/// <summary>
	/// Order matches the server codes 0, 1 and 2 described on status below.
	/// </summary>
	public enum eStatus
	{
		LOCK,
		UNLOCK,
		RECEIVED
	}
	/// <summary>
	/// クラスアバター図鑑報酬ID.
	/// </summary>
	public int rewardId;
	/// <summary>
	/// 押下数.
	/// </summary>
	public int completeNum;
	/// <summary>
	/// コンプリート報酬ステータス(0:コンプリート達成前, 1:受け取り可能, 2:受け取り済み).
	/// </summary>
	public eStatus status;
	/// <summary>
	/// 報酬リスト.
	/// </summary>
	public List<uRewardListData> detail;

	/// <summary>
	/// Dumps the log.
	/// </summary>
	public override void DumpLog()
	{
		base.DumpLog();
	}
}
