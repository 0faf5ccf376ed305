/// <summary>
/// UI values of the gacha screens.
/// </summary>
public class UIDefines
{
	/// <summary>
	/// BUTTON is the common back button's look the avatar gacha passes to ForceSetButtonFunc: the
	/// gacha top's (UIPartsCommonBack.category), as the avatar list screen uses.
	/// </summary>
	public enum SE_ID
	{
		BUTTON = (int)UIPartsCommonBack.category.GACHATOP,
	}
}
