/*
 * Serializable mission row tied to a full-moon id and stage. It holds a prerequisite mission id, a
 * stamina cost, experience and money ranges, lottery and group ids, and field and background ids.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonMissionData : response_BASE
{
	public int FullmoonMissionId;
	public int FullmoonId;
	public int FullmoonStageId;
	public int Priority;
	public string Name;
	public string Description;
	public int Type;
	public int PrerequisiteMissionId;
	public int NeedStamina;
	/// <summary>
	/// Min and max pairs are stored as given, and nothing here checks that min does not exceed max.
	/// </summary>
	public int MinExp;
	public int MaxExp;
	public int MinMoney;
	public int MaxMoney;
	public int AddStockGauge;
	public int RaidbossLot;
	public int EnemyStep;
	public int EnemyGroupId;
	public int DropItemLot;
	public int DropGroupId;
	public int FieldArea;
	public int FieldBase;
	public int Background;
}
