/*
 * Unity asset keeping job type bonus rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobTypeBonusMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobTypeBonusData>	list = new List<JobTypeBonusData>();
}
