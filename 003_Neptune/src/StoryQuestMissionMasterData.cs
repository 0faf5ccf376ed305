/*
 * Unity asset holding the list of story quest mission rows, serialized so that the mission table
 * loads with the asset.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// クエスト/ストーリー/ミッション情報情報
/// </summary>
[System.Serializable]
public class StoryQuestMissionMasterData : ScriptableObject
{
	[SerializeField]
	public List<StoryQuestMissionData> list = new List<StoryQuestMissionData>();
}
