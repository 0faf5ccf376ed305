/// <summary>
/// 画面の定義
/// </summary>
public class GuiData
{
	/// <summary>
	/// ガチャ演出のシーンID (GachaSceneData.SceneId)
	/// </summary>
	public enum SCENE_ID
	{
		_Gacha_Avatar = 17,		// アバター召喚
		_Gacha_AvalonWar = 18,	// アヴァロン戦召喚
	}
}
