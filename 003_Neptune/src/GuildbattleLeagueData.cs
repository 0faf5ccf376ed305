/*
 * Serializable guild battle league row: a name, priority, type, point and member requirements,
 * upper and lower rank bounds, a rank-down flag and a version.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GuildbattleLeagueData : response_BASE
{
	/// <summary>
	/// None is 0, so an unset Type reads as None.
	/// </summary>
	public enum eType{
        None,
		Ranking,
		WinNum,
	}

	public int GuildbattleLeagueId;
	public string LeagueName;
	public int Priority;
	public eType Type;
	public int NeedPoint;
	public int NeedMember;
	public int UpperRank;
	public int LowerRank;
	public int RankdownFlg;
	public int Version;
}
