/*
 * One ability effect row, tied to its ability by AbilityId, with a type, target and value, plus
 * flags for how the effect is classed and where it shows.
 */
using UnityEngine;
using System;

/// <summary>
/// アビリティ効果マスター
/// </summary>
[Serializable]
public class AbilityEffectData : response_BASE
{
	public int AbilityId;
	public int EffectType;		// 効果区分
	public int EffectTarget;
	public int EffectValue;
	public bool IsAttackUp;
	public bool IsDefenseUp;
	public bool IsBadgeUp;
	public bool IsBadgeDown;
	public bool IsRelatedBadge;
	public bool IsRelatedPower;
	public bool IsMineTrap;
	public bool IsCounter;
	public bool ShowInMyEffects;
	public bool ShowInAllyEffects;
	public bool ShowInEnemyEffects;
}
