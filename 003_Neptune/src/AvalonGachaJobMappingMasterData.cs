/*
 * Serialized asset that holds the Avalon gacha job mapping rows as one list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class AvalonGachaJobMappingMasterData : ScriptableObject
{
	[SerializeField]
	public List<AvalonGachaJobMappingData>	list = new List<AvalonGachaJobMappingData>();
}
