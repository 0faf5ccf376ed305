namespace Neptune.WebView
{
	/// <summary>
	/// WebView のページから送られるイベントを受け取ります
	/// </summary>
	public interface INpActionListener
	{
	}
}
