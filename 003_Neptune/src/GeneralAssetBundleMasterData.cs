/*
 * Unity asset holding the serialized list of GeneralAssetBundleData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GeneralAssetBundleMasterData : ScriptableObject {
	[SerializeField]
	public List<GeneralAssetBundleData> list = new List<GeneralAssetBundleData>();
}
