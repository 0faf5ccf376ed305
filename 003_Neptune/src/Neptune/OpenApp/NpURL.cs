using UnityEngine;

namespace Neptune.OpenApp
{
	/// <summary>
	/// 外部アプリ・ストアページを開きます
	/// </summary>
	public static class NpURL
	{
		public static void OpenAppPageInAppStore(string appId)
		{
			Application.OpenURL("market://details?id=" + appId);
		}

		public static void OpenReviewPageInAppStore(string appId)
		{
			Application.OpenURL("market://details?id=" + appId);
		}

		/// <summary>
		/// Returns false when LINE is not there to take the text.
		/// </summary>
		public static bool OpenLINEApp(string text)
		{
			return false;
		}
	}
}
