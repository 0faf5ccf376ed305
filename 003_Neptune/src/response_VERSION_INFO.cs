/// <summary>
/// A response with four integer fields, filled by key through response_BASE.
/// </summary>
public class response_VERSION_INFO : response_BASE
{
	public int versionManagerId;

	public int versionManagerType;

	public int osType;

	public int version;

	public override void DumpLog()
	{
		base.DumpLog();
	}
}
