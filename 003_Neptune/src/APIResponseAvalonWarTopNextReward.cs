using System.Collections.Generic;

/// <summary>
/// 次の報酬の情報
/// </summary>
public class APIResponseAvalonWarTopNextReward : APIResponseBase {
	/// <summary>名称</summary>
	public string name;
	/// <summary>報酬情報</summary>
	public List<uRewardListData> rewardList;
	/// <summary>必要なポイント</summary>
	public int needPoint;
}
