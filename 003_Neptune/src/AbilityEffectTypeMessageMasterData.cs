/*
 * A ScriptableObject list of effect type messages, each covering an effect value range.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilityEffectTypeMessageMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilityEffectTypeMessageData>	list = new List<AbilityEffectTypeMessageData>();
}
