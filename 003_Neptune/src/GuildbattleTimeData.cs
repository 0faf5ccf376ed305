/*
 * Serializable time window row with an active flag and start and end times as strings.
 */
using System;
using UnityEngine;


[System.Serializable]
public class GuildbattleTimeData :response_BASE
{
	public int GuildbattleTimeId;
	public bool  Active;
	public string StartTime;
	public string EndTime;
}
