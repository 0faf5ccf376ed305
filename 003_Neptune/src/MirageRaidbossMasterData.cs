/*
 * Unity asset keeping Mirage raid boss rows in a list that is initialised empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MirageRaidbossMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MirageRaidbossData>	list = new List<MirageRaidbossData>();
}
