namespace Neptune.WebView
{
	/// <summary>
	/// 履歴の移動方向
	/// </summary>
	public enum NpWebViewAccessType
	{
		Back,
		Next,
	}
}
