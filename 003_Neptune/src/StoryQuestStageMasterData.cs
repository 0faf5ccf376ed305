/*
 * Unity asset that stores the story quest stage rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestStageMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestStageData> list = new List<StoryQuestStageData>();
}
