using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/エリア情報
/// </summary>
[System.Serializable]
public class StoryQuestAreaData : response_BASE
{
	public int StoryQuestAreaId;		// クエスト/ストーリー/エリア情報ID
	public int StoryQuestWorldId;		// クエスト/ストーリー/ワールド情報ID
	public int Priority;				// 優先度
	public string Name;					// 名前
	public string Description;			// 概要
	public int Type;					// エリア種別ID
	/// <summary>
	/// This links to another area row in the same table.
	/// </summary>
	public int PrerequisiteAreaId;		// クエスト/ストーリー/エリア情報ID
	public int RaidbossId;				// レイドボスID
}
