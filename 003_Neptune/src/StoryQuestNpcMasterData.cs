/*
 * Unity asset that stores the story quest NPC rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestNpcMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestNpcData> list = new List<StoryQuestNpcData>();
}
