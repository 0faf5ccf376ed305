/*
 * Serialized asset that holds the Avalon gacha step rows as one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AvalonGachaMasterData : ScriptableObject
{
	[SerializeField]
	public List<AvalonGachaData>	list = new List<AvalonGachaData>();
}
