/*
 * Holds the reward rows granted for clearing an area of a fullmoon event, each naming an asset by
 * category, ID and count.
 */
using UnityEngine;
using System;


[Serializable]
public class FullmoonAreaClearRewardData : response_BASE
{
    // nmUT_FullmoonAreaClearRewardMaster
    public int FullmoonAreaClearRewardId;		// フルムーンエリアクリア報酬ID

    // nmUT_FullmoonAreaClearRewardMaster
    public int FullmoonId;  // フルムーンID

    // nmUT_FullmoonAreaClearRewardMaster
    public int FullmoonAreaId;  // フルムーンエリアID

    // nmUT_FullmoonAreaClearRewardMaster
    public int AssetCategoryId; // 報酬カテゴリーID

    // nmUT_FullmoonAreaClearRewardMaster
    public int AssetValue;  // 報酬ID（カテゴリによって参照テーブルが異なる）

    // nmUT_FullmoonAreaClearRewardMaster
    public int AssetNum;    // 報酬の個数
}

/// <summary>
/// Wraps the rows in a ScriptableObject so the whole table can be saved and referenced as one Unity
/// asset.
/// </summary>
[Serializable]
public class FullmoonAreaClearRewardMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public System.Collections.Generic.List<FullmoonAreaClearRewardData> list = new System.Collections.Generic.List<FullmoonAreaClearRewardData>();
}
