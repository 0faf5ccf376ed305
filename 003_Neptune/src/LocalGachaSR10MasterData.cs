/*
 * Unity asset holding the SR10 gacha card rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class LocalGachaSR10MasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<LocalGachaSR10Data>	list = new List<LocalGachaSR10Data>();
}
