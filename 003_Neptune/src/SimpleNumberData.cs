using UnityEngine;
using System;


/// <summary>
/// シンプル数値情報
/// </summary>
[System.Serializable]
public class SimpleNumberData : response_BASE
{
	/// <summary>
	/// シンプル数値ID
	/// </summary>
	public int SimpleNumberId;
	/// <summary>
	/// シンプルKey
	/// </summary>
	public string Key;
	/// <summary>
	/// シンプルValue
	/// </summary>
	public string Value;
}
