/*
 * Unity asset holding the serialized list of GachaLocalAvalonInfoData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalAvalonInfoMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalAvalonInfoData> list = new List<GachaLocalAvalonInfoData>();
}
