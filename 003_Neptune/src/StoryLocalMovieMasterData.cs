/*
 * Unity asset that stores the story local movie rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryLocalMovieMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryLocalMovieData> list = new List<StoryLocalMovieData>();
}
