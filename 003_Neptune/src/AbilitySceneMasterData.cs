/*
 * A ScriptableObject asset listing ability scene rows, initially empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AbilitySceneMasterData : ScriptableObject
{
	[SerializeField]
	public List<AbilitySceneData>	list = new List<AbilitySceneData>();
}
