namespace Neptune.Common
{
	/// <summary>
	/// ハッシュアルゴリズムの種類
	/// </summary>
	public enum NpHashMode
	{
		Sha1,
	}
}
