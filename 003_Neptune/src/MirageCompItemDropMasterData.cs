/*
 * Unity asset keeping Mirage completion drop rows in a list that is created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MirageCompItemDropMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MirageCompItemDropData>	list = new List<MirageCompItemDropData>();
}
