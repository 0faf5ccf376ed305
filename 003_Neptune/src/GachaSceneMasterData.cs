/*
 * Unity asset holding the serialized list of GachaSceneData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaSceneMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaSceneData> list = new List<GachaSceneData>();
}
