/*
 * Unity asset holding egg rows in a list that is created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MetalRushEggList : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MetalRushEggData>	list = new List<MetalRushEggData>();
}
