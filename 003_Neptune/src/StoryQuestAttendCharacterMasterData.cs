/*
 * Unity asset that stores the story quest attending character rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestAttendCharacterMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestAttendCharacterData> list = new List<StoryQuestAttendCharacterData>();
}
