/*
 * Unity asset that stores the subjugation raidboss ability rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SubjugationRaidbossAbilityMasterData : ScriptableObject
{
	[SerializeField]
	public List<SubjugationRaidbossAbilityData> list = new List<SubjugationRaidbossAbilityData>();
}
