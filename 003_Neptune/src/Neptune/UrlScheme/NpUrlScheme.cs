using System.Collections.Generic;

namespace Neptune.UrlScheme
{
	/// <summary>
	/// URL スキームで起動されたときのパラメータ. The app is never started from a URL here, so
	/// there is none.
	/// </summary>
	public static class NpUrlScheme
	{
		public static bool IsUrlSchemeAction()
		{
			return false;
		}

		public static Dictionary<string, object> GetQueryParam()
		{
			return null;
		}

		public static void Clear()
		{
		}
	}
}
