using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// リソース読み込みとメッセージ整形
/// </summary>
public static class RsResourceManager
{
	/// <summary>
	/// The message with {0}, {1} and {2} filled in; a message that is not a format string comes
	/// back unchanged.
	/// </summary>
	public static string GetMessage(string message, string param1, string param2, string param3)
	{
		try
		{
			return string.Format(message, param1, param2, param3);
		}
		catch (FormatException)
		{
			return message;
		}
	}

	public static IEnumerator LoadFromAssetBundle<T>(string path, Action<T> callback) where T : UnityEngine.Object
	{
		yield return null;
		callback(Resources.Load<T>(path));
	}
}
