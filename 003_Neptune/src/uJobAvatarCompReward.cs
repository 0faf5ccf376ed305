using System.Collections.Generic;

/// <summary>
/// クラスアバター図鑑コンプリート報酬応答結果クラス.
/// </summary>
public class uJobAvatarCompReward : APIResponseBase
{
	/// <summary>
	/// コンプリート報酬情報リスト.
	/// </summary>
	public List<uJobAvatarCompRewardData> completeRewardList;

	/// <summary>
	/// Dumps the log.
	/// </summary>
	public override void DumpLog()
	{
		// Adds nothing beyond the base logging.
		base.DumpLog();
	}
}
