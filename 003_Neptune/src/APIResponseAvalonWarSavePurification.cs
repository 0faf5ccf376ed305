/*
 * Response to the purification request. PostProc makes it the shared AvalonWarSavePurification
 * entry, and Result reads the raw result code as UIAvalonWar.RESUlT.
 */
using System.Collections.Generic;

/// <summary>
/// 浄化の取得結果
/// </summary>
public class APIResponseAvalonWarSavePurification : APIResponseBase {
	/// <summary>-1:解除済み 0:なし 1:醜悪 2:殲滅</summary>
	public int result ;
	/// 報酬リスト
	public List<uRewardListData> rewardList ;

	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.AvalonWarSavePurification = this;
	}

	/// <summary>浄化の終了状態captionList参照</summary>
	public UIAvalonWar.RESUlT Result {
		// Codes not listed in the enum pass through this cast unchecked.
		get { return (UIAvalonWar.RESUlT) result; }
	}
}
