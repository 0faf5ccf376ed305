/*
 * Unity asset holding the serialized list of GachaLocalStepData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalStepMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalStepData> list = new List<GachaLocalStepData>();
}
