/// <summary>
/// Screen values of the gacha screens.
/// </summary>
public class GuiData
{
	/// <summary>
	/// Gacha scene ids, as GachaSceneData numbers them.
	/// </summary>
	public enum SCENE_ID
	{
		_Gacha_Avatar = GachaSceneData.SCENE_ID_AVATAR,
		_Gacha_AvalonWar = GachaSceneData.SCENE_ID_AVALON_WAR,
	}
}
