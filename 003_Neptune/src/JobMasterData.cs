/*
 * Unity asset keeping job rows in a list created empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobData>	list = new List<JobData>();
}
