using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/ムービー情報
/// </summary>
[System.Serializable]
public class StoryQuestMovieData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/ムービー情報ID
	/// </summary>
	public int StoryQuestMovieId;
	/// <summary>
	/// 概要
	/// </summary>
	public string MovieComment;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報ID
	/// </summary>
	public int StoryQuestStageId;
	/// <summary>
	/// クエスト/ストーリー/ミッション情報情報ID
	/// </summary>
	public int StoryQuestMissionId;
	/// <summary>
	/// 序章フラグ
	/// </summary>
	public int PrologueFlg;
	/// <summary>
	/// すれ違いで再生されるストーリーの順番
	/// </summary>
	public int Sort;
	/// <summary>
	/// フルムーン/ストーリー/会話名
	/// </summary>
	public int StoryId;
}
