using UnityEngine;
using System;


/// <summary>
/// シンプル情報
/// </summary>
[System.Serializable]
public class SimpleData : response_BASE
{
	/// <summary>
	/// シンプルKey
	/// </summary>
	public string Key;
	/// <summary>
	/// シンプルValue
	/// </summary>
	public string Value;
}
