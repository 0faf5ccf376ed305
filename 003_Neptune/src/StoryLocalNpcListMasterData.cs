/*
 * Unity asset that stores the story local NPC list rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryLocalNpcListMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryLocalNpcListData> list = new List<StoryLocalNpcListData>();
}
