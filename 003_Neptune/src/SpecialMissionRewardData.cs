using UnityEngine;
using System;

/// <summary>
/// スペシャルミッション/報酬を管理します
/// </summary>
[System.Serializable]
public class SpecialMissionRewardData : response_BASE
{
	public int SpecialMissionRewardId;		// スペシャルミッション/報酬を管理しますID
	public int SpecialMissionId;			// スペシャルミッションID
	/// <summary>
	/// This ID is a plain int here, while some reward tables use the
	/// masterDataManager.eAssetCategory enum instead.
	/// </summary>
	public int AssetCategoryId;				// アセットカテゴリーID
	public int AssetValue;					// アセット管理マスタID
	public int AssetNum;					// アセット数
	public string PrizeMsg;					// 報酬メッセージ
}
