using UnityEngine;
using System;

/// <summary>
/// シンプルJSON情報
/// </summary>
[System.Serializable]
public class SimpleJsonData : response_BASE
{
	/// <summary>
	/// シンプルJSONID
	/// </summary>
	public int SimpleJsonId;
	/// <summary>
	/// シンプルKey
	/// </summary>
	public string Key;
	/// <summary>
	/// シンプルValue
	/// </summary>
	public string Value;
}
