/*
 * Unity asset holding the serialized list of GachaThemePriceTypeData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaThemePriceTypeMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaThemePriceTypeData> list = new List<GachaThemePriceTypeData>();
}
