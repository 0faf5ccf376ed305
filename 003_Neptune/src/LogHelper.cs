using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// ログ制御を行うクラス.
/// </summary>
public class LogHelper
{
	/// <summary>
	/// Not read by IsPutLog.
	/// </summary>
	public static bool PutDebug = true;

	// ログを有効にするかのフラグ取得.
	public static bool IsPutLog()
	{
		return false;
	}

	/// <summary>
	/// メッセージをコンソールに出力
	/// </summary>
	/// <param name="obj"></param>
	public static void Log(object obj)
	{
		if (IsPutLog())
		{
			Debug.Log(obj);
		}
	}

	public static void Log(object obj, string color)
	{
		if (IsPutLog())
		{
			// Wrapped in rich text color tags, which the Unity console renders as colored text.
			Debug.Log("<color=" + color + ">" + obj + "</color>");
		}
	}

	/// <summary>
	/// 指定ゲームオブジェクトのコンテキストに、メッセージ出力を行う
	/// </summary>
	///<param name="obj"></param>
	///<param name="context"></param>
	public static void Log(object obj, UnityEngine.Object context)
	{
		if (IsPutLog())
		{
			Debug.Log(obj, context);
		}
	}

	/// <summary>
	/// 警告メッセージをコンソールに出力
	/// </summary>
	/// <param name="obj"></param>
	public static void LogWarning(object obj)
	{
		if (IsPutLog())
		{
			Debug.LogWarning(obj, false);
		}
	}

	public static void LogWarning(object obj, string color)
	{
		if (IsPutLog())
		{
			Debug.LogWarning("<color=" + color + ">" + obj + "</color>", false);
		}
	}

	/// <summary>
	/// 指定ゲームオブジェクトのコンテキストに、警告メッセージをコンソールに出力
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="context"></param>
	public static void LogWarning(object obj, UnityEngine.Object context)
	{
		if (IsPutLog())
		{
			Debug.LogWarning(obj, context);
		}
	}

	/// <summary>
	/// エラー メッセージをコンソールに出力.
	/// </summary>
	/// <param name="obj"></param>
	public static void LogError(object obj)
	{
		if (IsPutLog())
		{
			Debug.LogError(obj);
		}
	}

	/// <summary>
	/// 指定ゲームオブジェクトのコンテキストに、エラー メッセージをコンソールに出力
	/// </summary>
	/// <param name="obj"></param>
	/// <param name="context"></param>
	public static void LogError(object obj, UnityEngine.Object context)
	{
		if (IsPutLog())
		{
			Debug.LogError(obj, context);
		}
	}

	/// <summary>
	/// フォーマット設定してログ出力.
	/// </summary>
	/// <param name="format"></param>
	/// <param name="args"></param>
	public static void LogFormat(string format, params object[] args)
	{
		if (IsPutLog())
		{
			Debug.LogFormat(format, args);
		}
	}

	/// <summary>
	/// フォーマット設定してログ（警告）.
	/// </summary>
	/// <param name="format"></param>
	/// <param name="args"></param>
	public static void LogWarningFormat(string format, params object[] args)
	{
		if (IsPutLog())
		{
			Debug.LogWarningFormat(format, args);
		}
	}

	/// <summary>
	/// フォーマット設定してエラー.
	/// </summary>
	/// <param name="format"></param>
	/// <param name="args"></param>
	public static void LogErrorFormat(string format, params object[] args)
	{
		if (IsPutLog())
		{
			Debug.LogErrorFormat(format, args);
		}
	}

	/// <summary>
	/// プレイヤーログ内の直近のエントリとしてシステムの例外を出力
	/// </summary>
	/// <param name="exception"></param>
	public static void LogException(System.Exception exception)
	{
		if (IsPutLog())
		{
			Debug.LogException(exception);
		}
	}

	/// <summary>
	/// 指定ゲームオブジェクトのコンテキストに、システムの例外をプレイヤーログ内の直近のエントリとして出力
	/// </summary>
	/// <param name="exception"></param>
	/// <param name="context"></param>
	public static void LogException(System.Exception exception, UnityEngine.Object context)
	{
		if (IsPutLog())
		{
			Debug.LogException(exception, context);
		}
	}

	/// <summary>
	/// Editor uses.
	/// </summary>
	public static void Break()
	{
		// Debug.Break pauses the editor's play mode; with IsPutLog false it is never reached.
		if (IsPutLog())
		{
			Debug.Break();
		}
	}
}
