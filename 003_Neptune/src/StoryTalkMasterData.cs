/*
 * Unity asset holding the story talk rows as a list.
 */
using UnityEngine;
using System.Collections.Generic;

[SerializeField]
public class StoryTalkMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryTalkData> list = new List<StoryTalkData>();
}
