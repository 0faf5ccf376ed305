/*
 * A ScriptableObject asset holding the ability master rows in a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilityMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilityData>	list = new List<AbilityData>();
}
