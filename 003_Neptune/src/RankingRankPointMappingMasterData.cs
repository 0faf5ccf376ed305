/*
 * Unity asset that stores the ranking rank-to-point mapping rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RankingRankPointMappingMasterData : ScriptableObject
{
	[SerializeField]
	public List<RankingRankPointMappingData> list = new List<RankingRankPointMappingData>();
}
