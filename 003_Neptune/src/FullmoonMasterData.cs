/*
 * Unity asset holding the serialized list of FullmoonData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonData> list = new List<FullmoonData>();
}
