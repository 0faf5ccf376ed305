/*
 * Unity asset holding the serialized list of GachaLocalBallData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GachaLocalBallMasterData : ScriptableObject {
	[SerializeField]
	public List<GachaLocalBallData> list = new List<GachaLocalBallData>();
}
