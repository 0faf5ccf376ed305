/*
 * Holds daily login rewards for a fullmoon event, with one row per login-day count giving its
 * asset category, asset ID and count. A ScriptableObject wrapper stores all rows as a serialized
 * list so the table can be kept as one Unity asset.
 */
using UnityEngine;
using System;


[Serializable]
public class FullmoonDailyLoginRewardData : response_BASE
{
    // nmUT_FullmoonDailyLoginRewardMaster
    public int FullmoonDailyLoginRewardId;		// フルムーンデイリーログイン報酬ID

    // nmUT_FullmoonDailyLoginRewardMaster
    public int FullmoonId;  // フルムーンID

    // nmUT_FullmoonDailyLoginRewardMaster
    public int DailyLoginCount; // ログイン日数

    // nmUT_FullmoonDailyLoginRewardMaster
    public int AssetCategoryId; // 報酬カテゴリーID

    // nmUT_FullmoonDailyLoginRewardMaster
    public int AssetValue;  // 報酬ID（カテゴリによって参照テーブルが異なる）

    // nmUT_FullmoonDailyLoginRewardMaster
    public int AssetNum;    // 報酬の個数
}

[Serializable]
public class FullmoonDailyLoginRewardMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public System.Collections.Generic.List<FullmoonDailyLoginRewardData> list = new System.Collections.Generic.List<FullmoonDailyLoginRewardData>();
}
