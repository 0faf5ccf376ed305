/*
 * Unity asset that stores a serialized list of FullmoonDropItemData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonDropItemMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonDropItemData> list = new List<FullmoonDropItemData>();
}
