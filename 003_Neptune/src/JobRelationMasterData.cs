/*
 * Unity asset holding job relation rows in an initially empty list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobRelationMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobRelationData>	list = new List<JobRelationData>();
}
