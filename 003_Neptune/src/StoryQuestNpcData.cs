using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/NPC情報
/// </summary>
[System.Serializable]
public class StoryQuestNpcData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/NPC情報ID
	/// </summary>
	public int StoryQuestNpcId;
	/// <summary>
	/// NPCID
	/// </summary>
	public int NpcId;
	/// <summary>
	/// クエスト/ストーリー/エリア情報ID
	/// </summary>
	public int StoryQuestAreaId;
	/// <summary>
	/// NPC名
	/// </summary>
	public string NpcName;
	/// <summary>
	/// 概要
	/// </summary>
	public string Description;
}
