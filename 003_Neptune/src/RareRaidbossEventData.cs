using UnityEngine;
using System;

/// <summary>
/// レアレイドボスイベント情報
/// </summary>
[System.Serializable]
public class RareRaidbossEventData : response_BASE
{
	/// <summary>
	/// レアレイドボスイベント情報ID
	/// </summary>
	public int RareRaidbossEventId;
	/// <summary>
	/// レイドボスイベント名
	/// </summary>
	public string RareRaidbossEventName;
	/// <summary>
	/// GachaPointアイテムマスタID
	/// </summary>
	public int GachaPointItemId;
	/// <summary>
	/// エンカウント確率
	/// </summary>
	public int EncountLot;
	/// <summary>
	/// 全騎士解放
	/// </summary>
	public bool AllKnightFlg;
	/// <summary>
	/// オープン日時
	/// </summary>
	public string OpenTime;
	/// <summary>
	/// 開始日時
	/// </summary>
	public string StartTime;
	/// <summary>
	/// 終了日時
	/// </summary>
	public string EndTime;
	/// <summary>
	/// クローズ日時
	/// </summary>
	public string CloseTime;
	/// <summary>
	/// Version is an integer column stored alongside the row data.
	/// </summary>
	public int Version;

	/// <summary>
	/// Only defers to the base class; there is no event-specific handling yet.
	/// </summary>
	protected override void UpdateInstance()
	{
		base.UpdateInstance();
	}
}
