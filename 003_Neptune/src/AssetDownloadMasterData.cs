/*
 * Serialized asset that holds the per-screen asset download settings as one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AssetDownloadMasterData : ScriptableObject
{
	[SerializeField]
	public List<AssetDownloadLocalData>	list = new List<AssetDownloadLocalData>();
}
