/*
 * Serializable stage row with an area, priority, type and prerequisite stage. Its open and close
 * times are held as unparsed strings.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FullmoonStageData : response_BASE
{
	public int FullmoonStageId;
	public int FullmoonId;
	public int FullmoonAreaId;
	public int Priority;
	public string Name;
	public string Description;
	public int Type;
	public int PrerequisiteStageId;
	public string OpenTime;
	public string CloseTime;
}
