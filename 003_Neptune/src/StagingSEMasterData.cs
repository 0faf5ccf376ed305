/*
 * Unity asset holding the staging SE ID and file name rows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StagingSEMasterData : ScriptableObject
{
	[SerializeField]
	public List<StagingSEData> list = new List<StagingSEData>();
}
