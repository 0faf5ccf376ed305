/*
 * Unity asset holding Mirage mission rows in a list that starts out empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MirageMissionMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MirageMissionData>	list = new List<MirageMissionData>();
}
