/*
 * Provides debug logging entry points that are removed at compile time unless UNITY_EDITOR is
 * defined, plus a global Debug class standing in for Unity's. RsDebug's Log, LogWarning and Method
 * variants all funnel into __Log, whose body is empty, so none of them prints; only LogForce and
 * LogForceLog reach Unity's console, by way of Debug. Because Debug sits in the global namespace,
 * bare Debug calls in global-namespace code bind to it rather than to UnityEngine.Debug or
 * System.Diagnostics.Debug, so it reaches Unity's logger only through fully qualified names.
 */
using System;
using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Tag属性
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple=false, Inherited = true)]
[Conditional("UNITY_EDITOR")]
public class RsDebugTag : Attribute
{
	/// <summary>
	/// Because the attribute class is marked Conditional, [RsDebugTag] uses on fields are kept only
	/// when UNITY_EDITOR is defined.
	/// </summary>
	public RsDebugTag(string _tag)
	{
		this.tag = _tag;
	}

	public string tag
	{
		get;
		private set;
	}

	/// <summary>
	/// Returns an empty string for every type; the tag stored on fields is not read here.
	/// </summary>
	public static string GetTag(Type _type)
	{
		return string.Empty;
	}
}

/// <summary>
/// デバッグ機能クラス
/// SkyMapConsoleを使用せずに既存機能でデバッグを行う為の処理をまとめる 
/// </summary>
public class RsDebug
{
	///////////////////////////////////////////////////////////////////////////
	///
	/// 静的メンバ
	/// 
	///////////////////////////////////////////////////////////////////////////	

	/// <summary>
	/// ログタイプ
	/// </summary>
	public enum LogType
	{
		Log,
		Warning,
		Error,
		Exception
	}

	/// <summary>
	/// オブジェクトをフォーマットした文字列で返す
	/// </summary>
	public static string ToString(object _obj)
	{
		// Returns an empty string whatever object is passed.
		return string.Empty;
	}

	/// <summary>
	/// ログ出力
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void Log(UnityEngine.Object _o, params object[] _objs)
	{
		// Each wrapper passes frame 2 and the method flag on; with Conditional, the whole call,
		// including building the params array, disappears when UNITY_EDITOR is not defined.
		__Log(
			LogType.Log, 2, true, _o, _objs);
	}
	
	[Conditional("UNITY_EDITOR")]
	public static void Log(params object[] _obj)
	{
		__Log(
			LogType.Log, 2, true, null, _obj);
	}

	/// <summary>
	/// ログ出力(Warning)
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(UnityEngine.Object _o, params object[] _objs)
	{
		__Log(
			LogType.Warning, 2, true, _o, _objs);
	}
	
	[Conditional("UNITY_EDITOR")]
	public static void LogWarning(params object[] _obj)
	{
		__Log(
			LogType.Warning, 2, true, null, _obj);
	}
	
	/// <summary>
	/// ログ出力(メソッド名付きバージョン)
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void LogMethod(UnityEngine.Object o, params object[] _obj)
	{
		__Log(
			LogType.Log, 2, true, o, _obj);		
	}
	
	[Conditional("UNITY_EDITOR")]
	public static void LogMethod(params object[] _obj)
	{
		__Log(
			LogType.Log, 2, true, null, _obj);		
	}

	/// <summary>
	/// ログ出力(Warning)(メソッド名付きバージョン)
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void LogWarningMethod(UnityEngine.Object o, params object[] _obj)
	{
		__Log(
			LogType.Warning, 2, true, o, _obj);		
	}
	
	/// <summary>
	/// ログ出力(Warning)(メソッド名付きバージョン)
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void LogWarningMethod(params object[] _obj)
	{
		__Log(
			LogType.Warning, 2, true, null, _obj);		
	}

	/// <summary>
	/// UnityEngine.Debug.Logのラップ
	/// </summary>
	[Conditional("UNITY_EDITOR")]
	public static void __Log(LogType _logType = LogType.Log
		, int _frame = 2
		, bool _enableMethod = true
		, UnityEngine.Object _o = null
		, params object[] _objs)
	{}

	/// <summary>
	/// Not conditional, so this and LogForceLog still run in player builds; this one reaches Unity
	/// as a warning.
	/// </summary>
	public static void LogForce(object message)
	{
		Debug.LogForce(message);
	}

	public static void LogForceLog(object message)
	{
		Debug.LogForceLog(message);
	}
}

/// <summary>
/// UnityEngine.Debugの置き換え
/// </summary>
public static class Debug
{
	public static void Break()
	{
		UnityEngine.Debug.Break();
	}

	public static void Log(object message)
	{
	}

	public static void Log(object message, UnityEngine.Object context)
	{
	}

	/// <summary>
	/// Forwards to Unity only when isDraw is true; with the default false the message is dropped.
	/// </summary>
	public static void LogWarning(object message, bool isDraw = false)
	{
		if (isDraw)
		{
			UnityEngine.Debug.LogWarning(message);
		}
	}

	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}

	/// <summary>
	/// Passes isDraw true so the message is always shown as a warning.
	/// </summary>
	public static void LogForce(object message)
	{
		LogWarning(message, true);
	}

	/// <summary>
	/// Logs at normal severity, unlike LogForce.
	/// </summary>
	public static void LogForceLog(object message)
	{
		UnityEngine.Debug.Log(message);
	}

	/// <summary>
	/// Error, exception, draw, write and format calls all discard their arguments.
	/// </summary>
	public static void LogError(object message)
	{
	}

	public static void LogError(object message, UnityEngine.Object context)
	{
	}

	public static void LogException(object message)
	{
	}

	public static void LogException(object message, UnityEngine.Object context)
	{
	}

	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}

	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}

	public static void WriteLine(object message)
	{
	}

	public static void LogFormat(string format, params object[] args)
	{
	}

	public static void LogWarningFormat(string format, params object[] args)
	{
	}

	public static void LogErrorFormat(string format, params object[] args)
	{
	}

	public static bool isDebugBuild
	{
		get { return UnityEngine.Debug.isDebugBuild; }
	}
}
