using System;
using UnityEngine;

/// <summary>
/// イベントバナー情報データ
/// </summary>
public class uInfoEventData : APIResponseBase
{
	public int eventBannerId;		// int イベントバナーID
	public string description;		// string 説明
	public int eventType;			// int イベント種類
	public string imagePath;		// string イメージパス
	public int priority;			// int バナーの表示優先度
	public string startTime;        // DateTime start
	public string endTime;          // DateTime end
	/// <summary>
	/// Expiry as an int Unix time alongside the string times.
	/// </summary>
	public int lastTimeUnix;        // int 有効期限UNIX時間
}
