/*
 * Serializable guild battle reward row. It links a league, a team grade and a reward type with its
 * value to an asset category, asset value and count.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GuildbattleRewardData:response_BASE
{
	/// <summary>
	/// The values start at 1, so a default of 0 has no name.
	/// </summary>
	public enum eRewardType {
		BattleResult = 1,
		BattleMvp    = 2,
		ActionCount  = 3,
		WinsCounts   = 4,
	}
	
	public int guildbattleRewardId;   
	public int guildbattleLeagueId; 
	public int teamGrade;           
	public eRewardType rewardType;       
	public int rewardValue;         
	public masterDataManager.eAssetCategory assetCategoryId;      
	public int assetValue;          
	public int assetNum;            
}
