/*
 * Two requests fetch unity constants, one for a single key and one for a list of keys, differing
 * in parameter shape and activity id.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestDatabaseUnityConst : APIRequestBase
{
	// パラメータ
	public string unityKey;

	// コンストラクタ
	public APIRequestDatabaseUnityConst()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "MA0901"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDataBaseUnityConst); }
	}
}

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestDatabaseUnityConstList : APIRequestBase
{
	// パラメータ
	public List<string> unityKeyList;

	// コンストラクタ
	public APIRequestDatabaseUnityConstList()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "MA0902"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		// Names the same response class as the single-key request, so callers read both results
		// alike.
		get { return typeof(uDataBaseUnityConst); }
	}
}
