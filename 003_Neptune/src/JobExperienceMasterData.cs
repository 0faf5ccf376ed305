/*
 * Unity asset holding job experience rows in a list initialised empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobExperienceMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobExperienceData>	list = new List<JobExperienceData>();
}
