using UnityEngine;
using System;

[Serializable]
// ローカルメンテバージョン管理用マスターDB
public class MaintenanceVersionData : response_BASE
{
	public int		MaintenanceVersionId;		// ローカルメンテバージョン管理用マスターDBのID
	/// <summary>
	/// Each category carries its own version, which is compared to decide what to refresh.
	/// </summary>
	public int		CategoryId;					// 0 ー フィールドシーン、1 ー クエストシーン、2 ー バトルシーン、3 ー 絵柄素材ごと画像(超重要)、4 ー ホーム画面、10 ー ガチャ演出他、11 ー 職業 12 ー アバター、20 ー アプリ取得コード、30 ー お知らせ、31 ー イベント、32 ー メンテナンス
	public int		CategoryVersion;			// カテゴリーのバージョン
}
