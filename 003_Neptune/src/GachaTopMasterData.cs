/*
 * Unity asset holding the serialized list of GachaTopData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaTopMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaTopData> list = new List<GachaTopData>();
}
