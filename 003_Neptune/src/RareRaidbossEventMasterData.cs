/*
 * Unity asset that stores the rare raidboss event rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RareRaidbossEventMasterData : ScriptableObject
{
	[SerializeField]
	public List<RareRaidbossEventData> list = new List<RareRaidbossEventData>();
}
