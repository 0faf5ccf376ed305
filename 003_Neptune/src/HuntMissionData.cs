using UnityEngine;
using System;

/// <summary>
/// One hunt request, linked to its event by HuntId.
/// </summary>
[Serializable]
public class HuntMissionData : response_BASE
{
	public int				HuntMissionId;
	public int				HuntId;
	public int				Priority;			
	public string			Name;				// 狩猟依頼名
	public string			Description;		// 説明文
	public int				Type;				// 狩猟依頼タイプ（クエストタイプ）
	public int				RaidbossId;			// 依頼対象レイドボスID
	/// <summary>
	/// Per-user daily attempt limit.
	/// </summary>
	public int				DailyLimit;			// 1ユーザーあたりの1日の挑戦回数上限
	public int				NeedStamina;		// AP消費量
	/// <summary>
	/// Rewards are ranges, and each Min is expected to stay at or below its Max.
	/// </summary>
	public int				MinExp;				// 獲得EXP（MIN）
	public int				MaxExp;				// 獲得EXP（MAX）
	public int				MinMoney;			// 獲得rupy（MIN）
	public int				MaxMoney;			// 獲得rupy（MAX）
	public int				AddStockGauge;		// 通常ガチャゲージ増加量
	/// <summary>
	/// Lot weight used when a random raid boss is drawn.
	/// </summary>
	public int				RaidbossLot;		// ランダムレイドボス時の抽選用LOT値
	public int				EnemyStep;			// 敵グループステップ

	public int				EnemyGroupId;		// 敵エネミーグループID
	public int				DropGroupId;		// ドロップグループID
	public int				FieldArea;			// フィールドマップ_バトル_エリア番号
	public int				FieldBase;			// フィールドマップ_バトル_拠点番号
	public int				Background;			// フィールドマップ_バトル_背景番号
}
