/*
 * Lists the materials needed to evolve a card. Each row names a series, rarity and evolution step,
 * whether the material is an item or a card, and the asset category, ID and count consumed;
 * CardEvolutionNeedAssetMasterData keeps all rows in one serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

// カード進化の素材消費テーブルMaster.
[Serializable]
public class CardEvolutionNeedAssetData : response_BASE
{
    /// <summary>
    /// Matches the numbers given in the EvolutionType field comment (1 for item, 2 for card); None
    /// is 0, the default for an unset field.
    /// </summary>
    public enum eEvolutionType
    {
        None = 0,

        Item = 1,

        Card = 2,
    }
    // nmUT_CardEvolutionNeedAssetMaster
    public masterDataManager.eAssetCategory AssetCategoryId;         // 素材カテゴリID

    // nmUT_CardEvolutionNeedAssetMaster
    public int AssetValue;              // 素材ID

    // nmUT_CardEvolutionNeedAssetMaster
    public int AssetNum;                // 素材消費数

    // nmUT_CardEvolutionNeedAssetMaster
    public int CardEvolutionNeedAssetId;    // カード進化素材ID

    // nmUT_CardEvolutionNeedAssetMaster
    public eEvolutionType EvolutionType;    // １：アイテム　２：カード

    // nmUT_CardEvolutionNeedAssetMaster
    public int CardSeriesId;        // カードの種類

    // nmUT_CardEvolutionNeedAssetMaster
    public CardData.eCardRare Rare; // レアリティ

    // nmUT_CardEvolutionNeedAssetMaster
    public int EvolutionStep;       // 進化段数

    /// <summary>
    /// Only forwards to the base log dump.
    /// </summary>
    public override void DumpLog()
    {
        base.DumpLog();
    }
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardEvolutionNeedAssetMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public List<CardEvolutionNeedAssetData> list = new List<CardEvolutionNeedAssetData>();
}
