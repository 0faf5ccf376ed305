/*
 * Unity asset holding the simple SE rows, each with its delay string.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SimpleSeMasterData : ScriptableObject
{
	[SerializeField]
	public List<SimpleSeData> list = new List<SimpleSeData>();
}
