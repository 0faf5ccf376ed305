/*
 * Unity asset holding the simple BGM key/value rows as a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SimpleBgmMasterData : ScriptableObject
{
	[SerializeField]
	public List<SimpleBgmData> list = new List<SimpleBgmData>();
}
