/*
 * Unity asset keeping hunt mission rows in a list created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HuntMissionMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<HuntMissionData>	list = new List<HuntMissionData>();
}
