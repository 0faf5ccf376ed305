using UnityEngine;
using System;

/// <summary>
/// The hunt event has four time points: open, start, end and close.
/// </summary>
[Serializable]
//	狩猟イベント
public class HuntData : response_BASE
{
	public int				HuntId;
	public string 			EventName;			// イベント名
	/// <summary>
	/// Open can come before start, so text can be shown ahead of play.
	/// </summary>
	public string			OpenTime;			// テキスト等解放時間
	public string			StartTime;			// 開始時刻
	public string 			EndTime;			// 終了時刻
	public string			CloseTime;			// クローズ時間
}
