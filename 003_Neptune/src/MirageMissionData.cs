/*
 * Mission row under a MirageStageId that holds stamina cost, EXP and money ranges, enemy and drop
 * groups, and field placement. It repeats most of HuntMissionData's fields but has no RaidbossId
 * or DailyLimit, and it adds PrerequisiteMissionId and DropItemLot.
 */
using UnityEngine;
using System;

[Serializable]
public class MirageMissionData : response_BASE
{
	public int				MirageMissionId;
	public int				MirageStageId;
	public int				Priority;
	public string			Name;
	public string			Description;
	public int				Type;
	public int				PrerequisiteMissionId;
	public int				NeedStamina;
	public int				MinExp;				// 獲得EXP（MIN）
	public int				MaxExp;				// 獲得EXP（MAX）
	public int				MinMoney;			// 獲得rupy（MIN）
	public int				MaxMoney;			// 獲得rupy（MAX）
	public int				AddStockGauge;		// 通常ガチャゲージ増加量
	public int				RaidbossLot;		// ランダムレイドボス時の抽選用LOT値
	public int				EnemyStep;			// 敵グループステップ
	public int				EnemyGroupId;		// 敵エネミーグループID
	public int				DropItemLot;
	public int				DropGroupId;		// ドロップグループID
	public int				FieldArea;			// フィールドマップ_バトル_エリア番号
	public int				FieldBase;			// フィールドマップ_バトル_拠点番号
	public int				Background;			// フィールドマップ_バトル_背景番号
}
