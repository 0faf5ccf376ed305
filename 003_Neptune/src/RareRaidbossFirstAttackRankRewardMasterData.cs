/*
 * Unity asset that stores the per-league first-attack ranking reward rows for rare raidbosses as a
 * serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RareRaidbossFirstAttackRankRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<RareRaidbossFirstAttackRankRewardData> list = new List<RareRaidbossFirstAttackRankRewardData>();
}
