/*
 * Unity asset holding the serialized list of FullmoonMissionData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonMissionMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonMissionData> list = new List<FullmoonMissionData>();
}
