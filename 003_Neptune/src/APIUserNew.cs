/// <summary>
/// Values of the user news request (APIRequestUserNewInfo).
/// </summary>
public class APIUserNew
{
	/// <summary>
	/// Bits of displayPlaceBit; TutorialManager sends the same two places as plain numbers.
	/// </summary>
	public enum DISPLAY_PLACE
	{
		HOME = 1,
		MY_PAGE = 8,
	}
}
