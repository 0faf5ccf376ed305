/// <summary>
/// マスターデータファイルの置き場所: folders under the game's data that master data file paths begin with.
/// </summary>
public static class DataFolderPath
{
	public const string GameResource = "GameResource";
	public const string GameInstalled = "GameInstalled";
}
