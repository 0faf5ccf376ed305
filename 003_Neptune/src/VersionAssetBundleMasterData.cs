/*
 * Unity asset holding the asset bundle version rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// AssetBundleマスター.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class VersionAssetBundleMasterData : ScriptableObject
{
	[SerializeField]
	public List<VersionAssetBundleData> list = new List<VersionAssetBundleData>();
}
