/*
 * Unity asset storing home top-background rows in a list that begins empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HomeLocalTopBgMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<HomeLocalTopBgData>	list = new List<HomeLocalTopBgData>();
}
