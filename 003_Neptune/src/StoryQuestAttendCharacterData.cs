using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/出現キャラクター情報
/// </summary>
[System.Serializable]
public class StoryQuestAttendCharacterData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/出現キャラクター情報ID
	/// </summary>
	public int StoryQuestAttendCharacterId;
	/// <summary>
	/// クエスト/ストーリー/ミッション情報ID
	/// </summary>
	public int StoryQuestMissionId;
	/// <summary>
	/// ニックネーム
	/// </summary>
	public string Nickname;
	/// <summary>
	/// ジョブID
	/// </summary>
	public int JobId;
	/// <summary>
	/// ジョブアバターID
	/// </summary>
	public int JobAvatarId;
}
