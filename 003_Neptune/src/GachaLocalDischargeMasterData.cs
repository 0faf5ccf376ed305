/*
 * Unity asset holding the serialized list of GachaLocalDischargeData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalDischargeMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalDischargeData> list = new List<GachaLocalDischargeData>();
}
