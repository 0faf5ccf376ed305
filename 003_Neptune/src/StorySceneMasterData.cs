/*
 * Unity asset holding the story scene rows as a list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


[System.Serializable]
public class StorySceneMasterData : ScriptableObject
{
	[SerializeField]
	public List<StorySceneData> list = new List<StorySceneData>();
}
