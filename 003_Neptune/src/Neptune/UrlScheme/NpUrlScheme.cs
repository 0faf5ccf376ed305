using System;
using System.Collections.Generic;

namespace Neptune.UrlScheme
{
	/// <summary>
	/// URL スキームで起動されたときのパラメータ. There is no phone to open the app from a link here:
	/// the device side (the Player's resume with a link) hands the link to Launch.
	/// </summary>
	public static class NpUrlScheme
	{
		private static string launchUrl;

		/// <summary>
		/// The app was opened from this link; it is held until Clear.
		/// </summary>
		public static void Launch(string url)
		{
			launchUrl = url;
		}

		public static bool IsUrlSchemeAction()
		{
			return launchUrl != null;
		}

		/// <summary>
		/// The link's query as name and value strings; null when it has none.
		/// </summary>
		public static Dictionary<string, object> GetQueryParam()
		{
			int start = launchUrl == null ? -1 : launchUrl.IndexOf('?');
			if (start < 0)
			{
				return null;
			}
			Dictionary<string, object> param = new Dictionary<string, object>();
			foreach (string pair in launchUrl.Substring(start + 1).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] nameValue = pair.Split(new[] { '=' }, 2);
				param[Uri.UnescapeDataString(nameValue[0])] = nameValue.Length > 1 ? Uri.UnescapeDataString(nameValue[1]) : string.Empty;
			}
			return param;
		}

		public static void Clear()
		{
			launchUrl = null;
		}
	}
}
