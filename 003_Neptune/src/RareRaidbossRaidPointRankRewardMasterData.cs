/*
 * Unity asset that stores the per-league raid point ranking reward rows for rare raidbosses as a
 * serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RareRaidbossRaidPointRankRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<RareRaidbossRaidPointRankRewardData> list = new List<RareRaidbossRaidPointRankRewardData>();
}
