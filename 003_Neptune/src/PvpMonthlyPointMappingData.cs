/*
 * Each row maps a rank and a win or loss to a monthly PvP point value.
 * PvpMonthlyPointMappingMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PvpMonthlyPointMappingData : response_BASE
{
	public enum eBattleResult
	{
		Lose = 0,
		Win = 1,
	};
	public int rank;
	public eBattleResult battleResult;
	public int point;
}

[Serializable]
public class PvpMonthlyPointMappingMasterData : ScriptableObject
{
    [SerializeField]
    public List<PvpMonthlyPointMappingData> list = new List<PvpMonthlyPointMappingData>();
}
