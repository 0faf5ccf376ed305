/*
 * A ScriptableObject asset that keeps every BattleSEData row in one serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class BattleSEMasterData : ScriptableObject
{
	[SerializeField]
	public List<BattleSEData>	list = new List<BattleSEData>();
}
