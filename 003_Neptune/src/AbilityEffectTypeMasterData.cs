/*
 * A ScriptableObject asset with a list of effect type rows, starting empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilityEffectTypeMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilityEffectTypeData>	list = new List<AbilityEffectTypeData>();
}
