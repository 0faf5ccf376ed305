/// <summary>
/// One reward entry inside a tier: reward id and key, message text, and an asset category, value
/// and count.
/// </summary>
public class uDoorQuestRewardList : APIResponseBase
{	
	public int extendRewardId;																										// 報酬ID
	public string primaryKey;																										// キー名	
	public string prizeMessage;																										// プライズメッセージ
	public int assetCategoryId;																										// アセットカテゴリID
	public int assetValue;																											// アセット値
	public int assetNum;																											// 数
}
