/*
 * Unity asset holding the serialized list of GuildbattleTimeData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuildbattleTimeMasterData : ScriptableObject {
	[SerializeField]
	public List<GuildbattleTimeData> list = new List<GuildbattleTimeData>();
}
