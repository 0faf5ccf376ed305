/*
 * Unity asset that stores the simple number key/value rows as a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SimpleNumberMasterData : ScriptableObject
{
	[SerializeField]
	public List<SimpleNumberData> list = new List<SimpleNumberData>();
}
