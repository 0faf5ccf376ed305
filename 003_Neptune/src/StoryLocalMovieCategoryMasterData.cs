/*
 * Unity asset that stores the story local movie category rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class StoryLocalMovieCategoryMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryLocalMovieCategoryData> list = new List<StoryLocalMovieCategoryData>();
}
