/*
 * Unity asset holding the serialized list of FullmoonMissionClearRewardData rows, initially empty.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FullmoonMissionClearRewardMasterData : ScriptableObject 
{
	[SerializeField]
	public List<FullmoonMissionClearRewardData> list = new List<FullmoonMissionClearRewardData>();
}
