/*
 * Serializable record for one ability of a subjugation raidboss. It holds the ability's event and
 * boss IDs, title and detail codes, effect type, value and time, target range and its maximum,
 * lot, execution limit, and trigger condition type and value.
 */
using UnityEngine;
using System;

/// <summary>
/// レイドイベント/討伐レイドボス/アビリティ情報
/// </summary>
[System.Serializable]
public class SubjugationRaidbossAbilityData : response_BASE
{
	public int subjugationRaidbossAbilityId;
	public int subjugationEventId;
	public int subjugationRaidbossId;
	public int abilityTitle;
	public int abilityDetail;
	public int effectType;
	public int effectValue;
	public int effectTime;
	public int targetRange;
	public int maxTargetRange;
	public int lot;
	public int executeLimit;
	public int conditionType;
	public int conditionValue;
}
