/*
 * A ScriptableObject asset holding the ability effect rows in one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilityEffectMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilityEffectData>	list = new List<AbilityEffectData>();
}
