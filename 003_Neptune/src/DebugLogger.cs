using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;
using System.Diagnostics;

public class DebugLogger 
{

	static string path;

	/// <summary>
	/// Relative to the working directory.
	/// </summary>
	public static string savePath = "../log/";
	public static int writeSize = 100;
	static List<string> messagelists = new List<string>();
	/// <summary>
	/// Off until Init(true, ...) is called; until then Log records nothing.
	/// </summary>
	static bool  mflag = false;

	

	/// <summary>
	/// 情報デバッグ
	/// </summary>
	/// <param name="text">Text.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Info(string text)
	{
		Log (text, "olive");
	}

	/// <summary>
	/// 警告デバッグ
	/// </summary>
	/// <param name="text">Text.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Warning(string text)
	{
		Log (text, "limegreen");
	}

	/// <summary>
	/// エラーデバッグ
	/// </summary>
	/// <param name="text">Text.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Error(string text)
	{
		Log (text, "lime");
	}


	/// <summary>
	/// 重大なエラー.
	/// </summary>
	/// <param name="text">Text.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Critical(string text)
	{
		// Critical goes through Error, so both share the "lime" tag.
		Error (text);
	}
	
	/// <summary>
	/// 例外デバッグ
	/// </summary>
	/// <param name="text">Text.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Expection(string text)
	{
		Log (text, "red");
	}


	/// <summary>
	/// ログ記録の有効・無効を設定する.
	/// </summary>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	/// <param name="flush">If set to <c>true</c> flush.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Init(bool flag,bool flush)
	{
		mflag = flag;
		if (flag)
		{
			Directory.CreateDirectory (savePath);
			path = Path.Combine (savePath, DateTime.Now.ToString ("yyyyMMdd_HHmmss") + ".log");
		}
	}

	/// <summary>
	/// Log the specified text and mode.
	/// </summary>
	/// <param name="text">Text.</param>
	/// <param name="mode">Mode.</param>
	[Conditional ("UNITY_EDITOR")]
	public static void Log(string text,string mode)
	{
		if (mflag) 
		{
			// Each entry reads mode, timestamp, then text, separated by ':'; the time part uses
			// '-', as in HH-mm-ss-ffff.
			string message = mode + ":" + System.DateTime.Now.ToString ("yyyy/MM/dd HH-mm-ss-ffff") + ":" + text;
			messagelists.Add (message);
			if(messagelists.Count >= writeSize )
			{
			}
		}
	}

	/// <summary>
	/// Finish this instance.
	/// </summary>
	[Conditional ("UNITY_EDITOR")]
	public static void Finish()
	{
		if(mflag)
		{
			foreach(string line in messagelists)
			{
				// Appends one line per entry and then an extra blank line to mark the end of a
				// run.
				System.IO.File.AppendAllText (path, line + "\n");
			}
			System.IO.File.AppendAllText (path, "\n");
		}
	}

	/// <summary>
	/// 書き込む
	/// </summary>
	[Conditional ("UNITY_EDITOR")]
	static void Flash()
	{
		foreach (string line in messagelists)
		{
			System.IO.File.AppendAllText (path, line + "\n");
		}
		// Clears the buffer after writing so entries are not appended twice.
		messagelists.Clear ();
	}
}
