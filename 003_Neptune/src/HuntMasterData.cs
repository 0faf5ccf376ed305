/*
 * Unity asset keeping hunt event rows in an initially empty list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class HuntMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<HuntData>	list = new List<HuntData>();
}
