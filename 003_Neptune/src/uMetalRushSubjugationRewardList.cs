/// <summary>
/// 討伐報酬管理クラス.
/// </summary>
public class uMetalRushSubjugationRewardList : APIResponseBase
{
	/// <summary>
	/// 付加報酬ID.
	/// </summary>
	public int extendRewardId;

	/// <summary>
	/// 紐付けPK
	/// </summary>
	public string primaryKey;

	/// <summary>
	/// 任意報酬メッセージ.
	/// </summary>
	public string prizeMessage;

	/// <summary>
	/// アセットカテゴリ名
	/// </summary>
	public int assetCategoryId;

	/// <summary>
	/// アセット値
	/// </summary>
	public int assetValue;

	/// <summary>
	/// アセット数
	/// </summary>
	public int assetNum;
}
