/// <summary>
/// ショップの場所ID, as uShopNewInformation.PLACE_ID numbers them.
/// </summary>
public static class eShopPlace
{
	public const int BLACK_MARKET		= (int)uShopNewInformation.PLACE_ID.PLACE_MARKET_SHOP;
	public const int EXCHANGE_TICKET	= (int)uShopNewInformation.PLACE_ID.PLACE_TICKET_SHOP;
}
