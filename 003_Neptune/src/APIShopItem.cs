/// <summary>
/// Values of the shop requests.
/// </summary>
public class APIShopItem
{
	/// <summary>
	/// The shop places lie strictly between NONE and MAX (uShopNewInformation.PLACE_ID 1 to 15).
	/// </summary>
	public enum PLACE
	{
		NONE = 0,
		MAX = (int)uShopNewInformation.PLACE_ID.PLACE_TICKET_SSR_B_SHOP + 1,
	}
}
