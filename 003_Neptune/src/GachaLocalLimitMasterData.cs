/*
 * Unity asset holding the serialized list of GachaLocalLimitData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalLimitMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalLimitData> list = new List<GachaLocalLimitData>();
}
