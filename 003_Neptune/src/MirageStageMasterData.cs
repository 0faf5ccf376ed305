/*
 * Unity asset holding Mirage stage rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MirageStageMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MirageStageData>	list = new List<MirageStageData>();
}
