using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/ステージ情報BOSS版
/// </summary>
[System.Serializable]
public class StoryQuestStageBossData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/ステージ情報BOSS版ID
	/// </summary>
	public int StoryQuestStageBossId;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報ID
	/// </summary>
	public int StoryQuestStageId;
	/// <summary>
	/// レイド/情報ID
	/// </summary>
	public int RaidbossId;
	/// <summary>
	/// 必要スタミナ
	/// </summary>
	public int NeedStamina;
	/// <summary>
	/// 騎士の経験値を獲得できる量s
	/// </summary>
	public int Exp;
	/// <summary>
	/// 独自取得できる所持金
	/// </summary>
	public int Money;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報BOSS版/HP設定情報
	/// </summary>
	public int AttackCount;
	/// <summary>
	/// BOSS版報酬設定ID
	/// </summary>
	public int RewardGroupId;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報BOSS版/点滅メッセージ
	/// </summary>
	public string BlinkMessage;
	/// <summary>
	/// クエスト/ストーリー/ステージクリアテキスト
	/// </summary>
	public int ClearTextType;
}
