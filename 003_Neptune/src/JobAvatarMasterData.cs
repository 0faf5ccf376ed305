/*
 * Unity asset holding avatar rows in a list that starts empty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class JobAvatarMasterData : ScriptableObject
{
	[SerializeField]	// Inspector上で設定したい時はOn
	public List<JobAvatarData>	list = new List<JobAvatarData>();
}
