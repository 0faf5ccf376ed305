using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/ステージ情報
/// </summary>
[System.Serializable]
public class StoryQuestStageData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/ステージ情報ID
	/// </summary>
	public int StoryQuestStageId;
	/// <summary>
	/// クエスト/ストーリー/エリア情報ID
	/// </summary>
	public int StoryQuestAreaId;
	/// <summary>
	/// 優先度
	/// </summary>
	public int Priority;
	/// <summary>
	/// 名前
	/// </summary>
	public string Name;
	/// <summary>
	/// 概要
	/// </summary>
	public string Description;
	/// <summary>
	/// フレーズ
	/// </summary>
	public string Phrase;
	/// <summary>
	/// ムービー概要
	/// </summary>
	public string MovieOutline;
	/// <summary>
	/// クエスト/ストーリー/ステージ種別ID
	/// </summary>
	public int Type;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報ID
	/// </summary>
	public int PrerequisiteStageId;
	/// <summary>
	/// エフェクトが付くかどうか
	/// </summary>
	public int ExistRewardEffect;// == 1 とかで使ってほしいのでInt型
}
