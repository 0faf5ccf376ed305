using System.Collections.Generic;

/// <summary>
/// ジョーカー屋敷クエスト報酬ステータスクラス
/// </summary>
public class uJokerRewardStatus : APIResponseBase
{
	/// <summary>
	/// ジョーカー屋敷クエスト報酬ステータスリスト.
	/// </summary>
	public List<uJokerRewardStatusData> rewardStatus;

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous reward status.
		masterDataManager.Instance.JokerRewardStatus = this;
	}
}
/// <summary>
/// ジョーカー屋敷クエストステータスクラス
/// </summary>
public class uJokerRewardStatusData : uQuestRewardListData
{

	/// <summary>
	/// NPCと遭遇したときのphp側での報酬Id.
	/// </summary>
	public int primaryId;

	/// <summary>
	/// ジョーカー屋敷クエスト報酬受け取り済み数.
	/// </summary>
	public int num;
	/// <summary>
	/// ジョーカー屋敷クエスト報酬配布数.
	/// </summary>
	public int numMax;

}
