/*
 * Unity asset holding hunt schedule rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HuntScheduleMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<HuntScheduleData>	list = new List<HuntScheduleData>();
}
