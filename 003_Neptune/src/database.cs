/*
 * Fetches assignment values for several unity keys at once; PostProc stores the whole response on
 * masterDataManager.Instance, replacing any earlier one, and each item pairs a key with its value
 * records.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// APIリクエストクラス
/// </summary>
public class APIRequestDatabaseUnityAssignList : APIRequestBase
{
	// パラメータ
	public List<string> unityKeyList;

	// コンストラクタ
	public APIRequestDatabaseUnityAssignList()
	{
	}

	// アクティビティID
	override public string activityId {
		get { return "MA0912"; }
	}
	
	// レスポンスタイプ
	override public System.Type responseType {
		get { return typeof(uDataBaseUnityAssignList); }
	}
}

/// <summary>
/// APIオブジェクト
/// </summary>
public class uDataBaseUnityAssignList : APIResponseBase
{
	public List<uDataBaseUnityAssignListItem> assignList;

	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.DataBaseUnityAssignList = this;
	}
}

/// <summary>
/// data_baseDBの構成の一部
/// </summary>
public class uDataBaseUnityAssignListItem : APIResponseBase
{
	public string unityKey;
	/// <summary>
	/// Uses the same record type as the single-key assignment response, so both carry identical
	/// value data.
	/// </summary>
	public List<uDataBaseUnityAssignData> valueList;
}
