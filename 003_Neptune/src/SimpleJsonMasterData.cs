/*
 * Unity asset holding the simple JSON key/value rows as a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SimpleJsonMasterData : ScriptableObject
{
	[SerializeField]
	public List<SimpleJsonData> list = new List<SimpleJsonData>();
}
