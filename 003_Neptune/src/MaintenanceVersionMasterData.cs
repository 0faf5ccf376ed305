/*
 * Unity asset keeping maintenance version rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class MaintenanceVersionMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<MaintenanceVersionData>	list = new List<MaintenanceVersionData>();
}
