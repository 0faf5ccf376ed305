/// <summary>
/// シーンの定義
/// </summary>
public static class SceneDefine
{
	/// <summary>
	/// ガチャ演出のシーンID (GachaSceneData.SceneId)
	/// </summary>
	public static class SceneID
	{
		public const int GACHA_STEPUP = 13;	// ステップアップ召喚
		public const int GACHA_1000 = 22;	// 1000連召喚
	}
}
