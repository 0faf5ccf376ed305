/*
 * Unity asset that stores the raidboss reward rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class RaidbossRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<RaidbossRewardData> list = new List<RaidbossRewardData>();
}
