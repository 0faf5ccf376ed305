namespace Network
{
	/// <summary>
	/// ギルド対戦の行動決定API
	/// </summary>
	public static class GvGActionDecideApi
	{
		/// <summary>
		/// 参加方法 (joinFlg)
		/// </summary>
		public enum SELF_METHOD
		{
			JOIN = 1,	// 参加
		}
	}
}
