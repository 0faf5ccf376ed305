using System.Text;
using SELLEVIK.Chopin.Core;

namespace Neptune.Common
{
	/// <summary>
	/// 文字列のハッシュ値を求めます
	/// </summary>
	public static class NpHash
	{
		/// <summary>
		/// Returns the hash of the UTF-8 text as lower-case hex digits.
		/// </summary>
		public static string GetHashString(string text, NpHashMode mode)
		{
			byte[] hash = new CpSha1().ComputeHash(text);
			var builder = new StringBuilder(hash.Length * 2);
			foreach (byte b in hash)
			{
				builder.Append(b.ToString("x2"));
			}
			return builder.ToString();
		}
	}
}
