namespace Neptune.Common
{
	/// <summary>
	/// 端末のメモリ不足を受け取ります
	/// </summary>
	public interface INpOnLowMemoryListener
	{
	}
}
