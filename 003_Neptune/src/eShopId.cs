/// <summary>
/// ブラックマーケットのショップID, as uShopList.SHOP_ID numbers them.
/// </summary>
public static class eShopId
{
	public const int SPECIAL_EXCHANGE	= (int)uShopList.SHOP_ID.BLACK_MARKET_ITEM;
	public const int BLACK_MARKET		= (int)uShopList.SHOP_ID.BLACK_MARKET_SET;
	public const int EXCHANGE_TICKET	= (int)uShopList.SHOP_ID.BLACK_MARKET_TICKET;
}
