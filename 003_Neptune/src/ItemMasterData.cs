/*
 * Unity asset keeping item master rows in a list created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class ItemMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<ItemData>	list = new List<ItemData>();
}
