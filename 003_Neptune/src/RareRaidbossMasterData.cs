/*
 * Unity asset that stores the rare raidboss rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RareRaidbossMasterData : ScriptableObject
{
	[SerializeField]
	public List<RareRaidbossData> list = new List<RareRaidbossData>();
}
