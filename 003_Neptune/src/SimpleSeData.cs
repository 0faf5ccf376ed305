using UnityEngine;
using System;

/// <summary>
/// シンプルSE情報
/// </summary>
[System.Serializable]
public class SimpleSeData : SimpleData
{
	/// <summary>
	/// Stored as a string, so callers must parse it themselves.
	/// </summary>
	public string delay;
}
