/*
 * A row holding just the effect type ID, AbilityEffectTypeId.
 */
using UnityEngine;
using System;

/// <summary>
/// アビリティ効果区分マスター
/// </summary>
[Serializable]
public class AbilityEffectTypeData : response_BASE
{
	public int AbilityEffectTypeId;
}
