/*
 * Unity asset holding the serialized list of FullmoonStageData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonStageMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonStageData> list = new List<FullmoonStageData>();
}
