/*
 * Unity asset that stores the story local BGM rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryLocalBgmMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryLocalBgmData> list = new List<StoryLocalBgmData>();
}
