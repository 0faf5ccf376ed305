/// <summary>
/// Labels of master data values.
/// </summary>
public class MasterDataDefineLabel
{
	/// <summary>
	/// categoryId of APIRequestUserBitStatus; the shop purchase flows refresh category 1.
	/// </summary>
	public enum UserBitStatusCategoryType
	{
		SHOP = 1,
	}
}
