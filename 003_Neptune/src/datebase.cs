/*
 * Fetches assignment values for one unity key; PostProc copies the list reference into a static
 * field so the latest values are reachable without the response object.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestDatabaseUnityAssign : APIRequestBase
{
	// パラメータ
	public string unityKey;

	// コンストラクタ
	public APIRequestDatabaseUnityAssign()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "MA0911"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDataBaseUnityAssign); }
	}
}

/// <summary>
/// APIオブジェクト
/// </summary>
public class uDataBaseUnityAssign : APIResponseBase
{
	public List<uDataBaseUnityAssignData> valueList;

	/// <summary>
	/// Shared by all instances; each PostProc overwrites it, and a response without valueList sets
	/// it to null.
	/// </summary>
	public static List<uDataBaseUnityAssignData> LatestResponse;

	public override void PostProc (string activityId)
	{
		LatestResponse = valueList;
	}
}

/// <summary>
/// APIオブジェクト
/// </summary>
public class uDataBaseUnityAssignData : APIResponseBase
{
	public string unityKey;
	public string unityValue;
	public string description;
	public int version;

	/// <summary>
	/// Times are raw strings; nothing here parses them.
	/// </summary>
	public string displayStartTime;
	public string displayEndTime;
	public string execStartTime;
	public string execEndTime;
}
