/*
 * Unity asset holding the serialized list of GachaThemeData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaThemeMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaThemeData> list = new List<GachaThemeData>();
}
