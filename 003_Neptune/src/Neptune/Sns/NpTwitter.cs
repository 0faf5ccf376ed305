/*
 * Opens a tweet-composing web view through the Android bridge. The text is URL-escaped and
 * appended to a configurable intent URL, and a hook URL is passed along with it. The caller's
 * callback is stored, and it receives a URL string whenever OnTweetComplete runs.
 */
using UnityEngine;

namespace Neptune.Sns
{
	public class NpTwitter : NpSingleton<NpTwitter>
	{
		// ============================================================
		// Field prorerty

		private string loadUrl = "https://twitter.com/intent/tweet?text=";
		public string LoadUrl
		{
			get { return loadUrl; }
			set { loadUrl = value; }
		}
		
		private string hookUrl = "twitter.com/intent/tweet/complete";
		public string HookUrl
		{
			get { return hookUrl; }
			set { hookUrl = value; }
		}
		
		private int headerHegith = 44;
		public int HeaderHegith
		{
			get { return headerHegith; }
			set { headerHegith = value; }
		}
		
		// ------------------------------------------------------------
		// Functions

		public void OpenTweetWebview(string text, System.Action<string> onTweetComplete)
		{
			// If either URL is empty, the method only logs and returns, so no callback is stored
			// and no web view opens.
			if (string.IsNullOrEmpty(LoadUrl) || string.IsNullOrEmpty(HookUrl))
			{
				LogHelper.Log("#=#=# LoadUrl or HookUrl is empty.\n LoadUrl = " + LoadUrl + 
				              "\nHookUrl = " + HookUrl);
				return;
			}
			
			// A later call replaces this callback, so only the latest caller hears of completion.
			this.mOnTweetComplete = onTweetComplete;

			// Escaping keeps spaces and symbols in the text from breaking the query string.
			string doneLoadUrl = LoadUrl + WWW.EscapeURL(text);
			NpTwitterAndroid.OpenTweetWebview(doneLoadUrl, HookUrl);
		}
		
		
		
		// ============================================================
		// callback
		
		private void OnTweetComplete(string url)
		{
			// The callback may be null, so it is invoked only when one was given.
			if (mOnTweetComplete != null)
			{
				mOnTweetComplete(url);
			}
		}
		private System.Action<string> mOnTweetComplete;
	}
}
