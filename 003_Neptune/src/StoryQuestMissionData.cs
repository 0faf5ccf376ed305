using UnityEngine;
using System;

/// <summary>
/// クエスト/ストーリー/ミッション情報
/// </summary>
[System.Serializable]
public class StoryQuestMissionData : response_BASE
{
	/// <summary>
	/// クエスト/ストーリー/ミッション情報ID
	/// </summary>
	public int StoryQuestMissionId;
	/// <summary>
	/// クエスト/ストーリー/ステージ情報ID
	/// </summary>
	public int StoryQuestStageId;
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
	/// ムービー概要
	/// </summary>
	public string MovieOutline;
	/// <summary>
	/// 点滅メッセージ
	/// </summary>
	public string BlinkMessage;
	/// <summary>
	/// 決め台詞
	/// </summary>
	public string KimeSe;

	/// <summary>
	/// クリアテキストタイプ
	/// 100以上を指定すると簡易なメッセージになる
	/// クリアテキストタイプ * 100
	/// </summary>
	public int ClearTextType;

	/// <summary>
	/// ミッション分類を設定する[eMissionType]
	/// </summary>
	public int Type;
	/// <summary>
	/// クエスト/ストーリー/ミッション情報ID
	/// </summary>
	public int PrerequisiteMissionId;
	/// <summary>
	/// 必要スタミナ
	/// </summary>
	public int NeedStamina;
	/// <summary>
	/// 獲得する騎士EXPの下限
	/// </summary>
	public int MinExp;
	/// <summary>
	/// 獲得する騎士EXPの上限
	/// </summary>
	public int MaxExp;
	/// <summary>
	/// 獲得する所持金の下限
	/// </summary>
	public int MinMoney;
	/// <summary>
	/// 獲得する所持金の上限
	/// </summary>
	public int MaxMoney;
	/// <summary>
	/// ストック加算ゲージ
	/// </summary>
	public int AddStockGauge;
	/// <summary>
	/// 遭遇エンカウント抽選[百分率 / float / 小数第2位]
	/// </summary>
	public int RaidbossLot;
	/// <summary>
	/// エネミー構成のステップ数
	/// </summary>
	public int EnemyStep;
	/// <summary>
	/// 出現モンスター種類ID。これを指定するとEnemyStepは使われない
	/// </summary>
	public int EnemyGroupId;
	/// <summary>
	/// ドロップ抽選[百分率 / float / 小数第2位]
	/// </summary>
	public int DropItemLot;
	/// <summary>
	/// クエスト/ストーリー/ミッション関連/報酬設定[クエスト/ストーリー/ミッション関連/報酬設定/In/マスタ情報ID]
	/// </summary>
	public int DropGroupId;
	/// <summary>
	/// マップステージのエリアID?
	/// </summary>
	public int FieldArea;
	/// <summary>
	/// マップステージのベースID?
	/// </summary>
	public int FieldBase;
	/// <summary>
	/// バトル背景指定
	/// </summary>
	public int Background;
}
