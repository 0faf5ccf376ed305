/*
 * Unity asset holding Mirage area rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MirageAreaMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MirageAreaData>	list = new List<MirageAreaData>();
}
