/*
 * Unity asset keeping egg point rows in a list that is initialised empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MetalRushEggPointList : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MetalRushEggPointData>	list = new List<MetalRushEggPointData>();
}
