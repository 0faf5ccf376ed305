using System.Collections.Generic;

/// <summary>
/// Here receiveFlg 0 means received and 1 means not yet received, the reverse of the usual flag
/// sense.
/// </summary>
public class uMetalRushSubjugationRewardStatus : APIResponseBase
{
	/// <summary>
	/// 討伐数.
	/// </summary>
	public int count;

	/// <summary>
	/// 報酬リスト
	/// </summary>
	public List<uMetalRushSubjugationRewardList> rewardList;

	/// <summary>
	/// 報酬取得状況.(0：受取り済み,1：未受取り)
	/// </summary>
	public int receiveFlg;
}
