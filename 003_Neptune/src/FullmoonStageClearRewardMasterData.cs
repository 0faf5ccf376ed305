/*
 * Unity asset holding the serialized list of FullmoonStageClearRewardData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonStageClearRewardMasterData : ScriptableObject {
	[SerializeField]
	public List<FullmoonStageClearRewardData> list = new List<FullmoonStageClearRewardData>();
}
