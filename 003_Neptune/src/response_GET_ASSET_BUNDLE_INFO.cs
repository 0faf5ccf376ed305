/// <summary>
/// A response holding one manifest name, filled by key through response_BASE.
/// </summary>
public class response_GET_ASSET_BUNDLE_INFO : response_BASE
{
	public string manifestName;
}
