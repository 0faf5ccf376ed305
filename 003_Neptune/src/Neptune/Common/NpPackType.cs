namespace Neptune.Common
{
	/// <summary>
	/// MessagePack のデータ格納形式
	/// </summary>
	public enum NpPackType
	{
		Map,
	}
}
