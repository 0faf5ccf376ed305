/// <summary>
/// 一年ぶりの再会(チュートリアル)報酬
/// </summary>
public class uTutorialSakuraEncounteredRewardData : APIResponseBase
{
	public int extendRewardId;		// 延長報酬ID
	/// <summary>
	/// These are plain response fields; nothing in this class reads or checks them.
	/// </summary>
	public int primaryKey;
	public int primaryId;
	public int prizeMessage;
	public int assetCategoryId;
	public int assetValue;
	public int assetNum;
}
