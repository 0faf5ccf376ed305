/// <summary>
/// One asset bundle entry: path, version number and a time limit.
/// </summary>
[System.Serializable]
public class VersionAssetBundleData
{
	public string Path;
	public int Version;
	public int LimitTime;
}
