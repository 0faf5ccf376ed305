/// <summary>
/// マスターデータ定義ラベル
/// </summary>
public class MasterDataDefineLabel
{
	/// <summary>
	/// ユーザーBit項目のカテゴリ (APIRequestUserBitStatus.categoryId); the shop exchanges refresh category 1.
	/// </summary>
	public enum UserBitStatusCategoryType
	{
		SHOP = 1,
	}
}
