/*
 * Unity asset that stores the story quest stage clear reward rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestStageClearRewardMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestStageClearRewardData> list = new List<StoryQuestStageClearRewardData>();
}
