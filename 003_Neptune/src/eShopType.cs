/// <summary>
/// ショップタイプ, as uShopList.SHOP_TYPE numbers them.
/// </summary>
public static class eShopType
{
	public const int EXCHANGE = (int)uShopList.SHOP_TYPE.EXCHANGE;
}
