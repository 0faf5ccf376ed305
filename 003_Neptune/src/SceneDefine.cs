/// <summary>
/// Scene ids of the gacha screens.
/// </summary>
public static class SceneDefine
{
	/// <summary>
	/// Gacha scene ids, as GachaSceneData numbers them.
	/// </summary>
	public static class SceneID
	{
		public const int GACHA_STEPUP = GachaSceneData.SCENE_ID_STEP_UP;
		public const int GACHA_1000 = GachaSceneData.SCENE_ID_THOUSAND;
	}
}
