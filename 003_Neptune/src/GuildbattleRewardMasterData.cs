/*
 * Unity asset holding the serialized list of GuildbattleRewardData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuildbattleRewardMasterData : ScriptableObject {
	[SerializeField]
	public List<GuildbattleRewardData> list = new List<GuildbattleRewardData>();
}
