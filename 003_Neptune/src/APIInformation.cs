/// <summary>
/// Values of the information list request (APIRequestInfoList).
/// </summary>
public class APIInformation
{
	/// <summary>
	/// Bits of displayPlaceBit; the home screen is the first bit, as for banners and news.
	/// </summary>
	public enum DISPLAY_PLACE
	{
		HOME = 1,
	}
}
