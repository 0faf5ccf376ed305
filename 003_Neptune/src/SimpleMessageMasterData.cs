/*
 * Unity asset that stores the simple message rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class SimpleMessageMasterData : ScriptableObject
{
	[SerializeField]
	public List<SimpleMessageData> list = new List<SimpleMessageData>();
}
