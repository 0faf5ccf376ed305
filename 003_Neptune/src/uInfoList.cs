using System.Collections.Generic;
using MasterDataTable;

/// <summary>
/// インフォメーション一覧空応答クラス.
/// </summary>
public class uInfoList : APIResponseBase
{
	/// <summary>
	/// インフォメーション情報リスト.
	/// </summary>
	public List<uInfoListData> infoList;
	/// <summary>
	/// Codes match the server's categoryType values; MAX is one past the last real code and can
	/// serve as a loop bound.
	/// </summary>
	public enum eCategoryType
	{
		NOTICE				= 1,	// お知らせ
		CHANGE_LOG			= 2,	// 変更履歴
		DEFECT_REPORT		= 3,	// 不具合報告
		ANNOUNCEMENT		= 4,	// ご案内
		NEWS				= 5,	// ニュース
		EVENT				= 6,	// イベント
		GACHA				= 7,	// ガチャ
		CAMPAIGN			= 8,	// キャンペーン
		FRIEND_INVITED		= 9,	// フレンド
		COMEBACK			= 10,	// カムバック
		COMMEMORATION		= 11,	// 記念
		LIMIT_SHOP			= 12,	// 期間制限ショップ
		OTHER				= 13,   // その他
		IMPORTANT_NOTICE1	= 14,	// 重要なお知らせ1
		TODAYS_CAMPAIGN		= 15,	// 本日のキャンペーン
		IMPORTANT_NOTICE2	= 16,	// 重要なお知らせ2

		MAX					= 17,	// 最大値
	}

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Replaces the shared list with the latest reply instead of merging into it.
		masterDataManager.Instance.UserInfoList = this;
	}
}
