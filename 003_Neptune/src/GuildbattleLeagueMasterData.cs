/*
 * Unity asset holding the serialized list of GuildbattleLeagueData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GuildbattleLeagueMasterData : ScriptableObject {
	[SerializeField]
	public List<GuildbattleLeagueData> list = new List<GuildbattleLeagueData>();
}
