/*
 * Unity asset holding the serialized list of FullmoonRaidbossData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonRaidbossMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonRaidbossData> list = new List<FullmoonRaidbossData>();
}
