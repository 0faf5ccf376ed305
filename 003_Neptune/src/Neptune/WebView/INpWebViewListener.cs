namespace Neptune.WebView
{
	/// <summary>
	/// WebView のページ読み込み通知を受け取ります
	/// </summary>
	public interface INpWebViewListener
	{
		void OnPageStarted(string url);

		void OnPageFinished(string url);
	}
}
