/*
 * Unity asset holding the serialized list of GachaLocalOpData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalOpMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalOpData> list = new List<GachaLocalOpData>();
}
