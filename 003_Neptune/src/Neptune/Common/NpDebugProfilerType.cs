namespace Neptune.Common
{
	/// <summary>
	/// プロファイラが返すサイズの単位
	/// </summary>
	public enum NpDebugProfilerType
	{
		MByte,
	}
}
