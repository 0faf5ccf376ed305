using System.Collections.Generic;

namespace Neptune.OAuth
{
	/// <summary>
	/// OAuth 認証情報. UserId is 0 until a user is signed in.
	/// </summary>
	public class NpOAuth
	{
		private static NpOAuth instance = new NpOAuth();

		public static NpOAuth Instance
		{
			get { return instance; }
		}

		public int UserId { get; set; }

		/// <summary>
		/// The request headers for a call to url. The stand-in holds no OAuth token to
		/// sign with, so no header is added.
		/// </summary>
		public Dictionary<string, string> RequestHeaderDic(string method, string url, Dictionary<string, object> param)
		{
			return new Dictionary<string, string>();
		}

		/// <summary>
		/// 認証情報を破棄します
		/// </summary>
		public void Clear()
		{
			UserId = 0;
		}
	}
}
