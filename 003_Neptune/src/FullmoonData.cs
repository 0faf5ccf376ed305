using UnityEngine;
using System;


/// <summary>
/// The times are strings, so they must be parsed before comparing. They are expected to follow the
/// order open, start, half, end, close.
/// </summary>
[Serializable]
public class FullmoonData : response_BASE
{
    // nmUT_FullmoonMaster
    public int FullmoonId;	// フルムーンID

    // nmUT_FullmoonMaster
    public string EventName;	// イベント

    // nmUT_FullmoonMaster
    public string OpenTime;	// ページ解放日時

    // nmUT_FullmoonMaster
    public string StartTime;	// 開催開始日時

    // nmUT_FullmoonMaster
    public string HalfTime;	// 開催折返し日時

    // nmUT_FullmoonMaster
    public string EndTime;	// 開催終了日時

    // nmUT_FullmoonMaster
    public string CloseTime;	// ページ閉鎖日時
}
