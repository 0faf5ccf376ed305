/// <summary>
/// GUI helpers shared by the screens.
/// </summary>
public class GUIMain
{
	/// <summary>
	/// Starts loading a screen's guide character now, even if the screen hides it before it
	/// starts; with _isWink it blinks once loaded.
	/// </summary>
	public static void LoadCharaDefaultAsync(UIPartsTalkCharaEx _chara, bool _isWink)
	{
		_chara.Initialize();
		_chara.LoadDefault(() => _chara.SetWink(_isWink));
	}
}
