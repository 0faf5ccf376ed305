/*
 * Unity asset holding the special mission reward rows as a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialMissionRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<SpecialMissionRewardData> list = new List<SpecialMissionRewardData>();
}
