/*
 * Unity asset holding job type bonus rank rows in a list initialised empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobTypeBonusRankMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobTypeBonusRankData>	list = new List<JobTypeBonusRankData>();
}
