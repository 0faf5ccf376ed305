/*
 * A ScriptableObject asset that keeps every BattleTowerRankRewardData row, of both reward types,
 * in one serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BattleTowerRankRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<BattleTowerRankRewardData>	list = new List<BattleTowerRankRewardData>();
}
