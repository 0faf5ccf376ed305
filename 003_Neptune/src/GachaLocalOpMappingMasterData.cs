/*
 * Unity asset holding the serialized list of GachaLocalOpMappingData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalOpMappingMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalOpMappingData> list = new List<GachaLocalOpMappingData>();
}
