using UnityEngine;
using System;

/// <summary>
/// フルムーン/ストーリー/ローカルBGM情報
/// </summary>
[System.Serializable]
public class StoryLocalBgmData : response_BASE
{
	/// <summary>
	/// Each row ties one BGM name to one mission ID.
	/// </summary>
	public int StoryLocalBgmId;		// フルムーン/ストーリー/ローカルBGM情報ID
	public int MissionId;			// クエスト/ミッションID
	public string Name;				// 名前
}
