using UnityEngine;
using System;


/// <summary>
/// During fever, FeverLot is used instead of Lot when rolling this drop.
/// </summary>
[Serializable]
public class FullmoonDropItemData : response_BASE
{
    // nmUT_FullmoonDropItemMaster
    public int FullmoonDropItemId;		// フルムーンドロップアイテムID
    
    // nmUT_FullmoonDropItemMaster
    public int FullmoonId;	// フルムーンID
    
    // nmUT_FullmoonDropItemMaster
    public int AssetCategoryId;	// 報酬カテゴリーID
    
    // nmUT_FullmoonDropItemMaster
    public int AssetValue;	// 報酬ID（カテゴリによって参照テーブルが異なる）
    
    // nmUT_FullmoonDropItemMaster
    public int AssetNum;	// 報酬の個数
    
    // nmUT_FullmoonDropItemMaster
    public int Lot;	// 確率
    
    // nmUT_FullmoonDropItemMaster
    public int FeverLot;	// フィーバー確率
}
