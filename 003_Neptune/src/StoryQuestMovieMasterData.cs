/*
 * Unity asset that stores the story quest movie rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryQuestMovieMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestMovieData> list = new List<StoryQuestMovieData>();
}
