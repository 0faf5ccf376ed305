/*
 * A ScriptableObject asset holding the ability display text rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilityTextMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilityTextData>	list = new List<AbilityTextData>();
}
