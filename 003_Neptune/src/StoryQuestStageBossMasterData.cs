/*
 * Unity asset that stores the boss versions of the story quest stage rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestStageBossMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestStageBossData> list = new List<StoryQuestStageBossData>();
}
