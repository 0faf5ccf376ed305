using UnityEngine;
using System;

/// <summary>
/// 演出SE情報
/// </summary>
[System.Serializable]
public class StagingSEData : response_BASE
{
	/// <summary>
	/// The ID is stored as a string, not an int.
	/// </summary>
	public string Id;		// ID
	public string Filename;	// ファイルネーム
}
