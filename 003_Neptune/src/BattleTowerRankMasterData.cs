/*
 * A ScriptableObject asset that keeps all BattleTowerRankData rows in one serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BattleTowerRankMasterData : ScriptableObject
{
	[SerializeField]
	public List<BattleTowerRankData>	list = new List<BattleTowerRankData>();
}
