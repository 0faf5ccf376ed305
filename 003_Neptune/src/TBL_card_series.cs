/*
 * Holds the card series row that CardData reads most of its stats and display data from. The row
 * carries the name and description, kind, category, type, extra type, attribute, growth type,
 * evolution limit, bit-flag config, series top level, initial and maximum physical and magic
 * values, kira rate and experience type. The nested enums name those fields' values, and
 * CardSeriesMasterData stores every row as a serialized list.
 */
using UnityEngine;
using System;

// カードデータMaster.
[Serializable]
public class CardSeriesData : response_BASE
{
    /// <summary>
    /// Numbered like CardData.eCardKind; CardData converts between the two by casting, so the
    /// values on both sides must stay equal.
    /// </summary>
    public enum eCardKind
    {
        NONE = 0,

        ATTACK = 1,

        DEFENSE = 2,
    }

    /// <summary>
    /// Single-bit values that match CardData.eCardAttribute, so CardData's Attribute cast and its
    /// AttributeIndex mapping keep their meaning.
    /// </summary>
    public enum eCardAttribute
    {
        NONE = 0,

        FIRE = 0x01,

        ICE = 0x02,

        THUNDER = 0x04,

        LIGHT = 0x08,

        DARK = 0x10,

        ALL_ATTRIBUTE = 0x20,
    }

    /// <summary>
    /// Each setting is its own bit, so several can be combined in the int BitConfig (0x3 is
    /// SP_WEAPON together with NOT_AUTO) and tested with a bitwise AND.
    /// </summary>
    public enum eCardBitConfig
    {
        NONE = 0x0,
        SP_WEAPON = 0x1,
        NOT_AUTO = 0x2,
        NOT_FULLMOON = 0x4,
    }

    public enum eCardCategory
    {
        NONE = 0,

        SORD = 1,
    }

    public enum eCardType
    {
        NONE = 0,

        FIGHTER = 1,

        MAGIC = 2,

        SPEED = 3,

        MACHINE = 4,
    }


    public enum eCardGrowType
    {
        NONE = 0,

        PRECOCIOUS = 1,

        NORMAL = 2,

        MATURE_LATE = 3,
    }

    public enum eExtraType
    {
        NONE = 0,

        KNIGHT = 1,

        AVATAR = 2,
    }


    // nmUT_CardSeriesMaster
    public int CardSeriesId;           // CARD SeriesID

    // nmUT_CardSeriesMaster
    public string CardName;         // カードの名称

    // nmUT_CardSeriesMaster
    public string CardDescription;  // カードの説明文

    // nmUT_CardSeriesMaster
    public eCardKind CardKindId;           // カード種類ID

    // nmUT_CardSeriesMaster
    public eCardCategory CardCategoryId;   // カードカテゴリーID

    // nmUT_CardSeriesMaster
    public eCardType CardTypeId;           // カードの属性

    // nmUT_CardSeriesMaster
    public eExtraType ExtraTypeId;           // 特殊タイプID

    // nmUT_CardSeriesMaster
    public eCardAttribute Attribute;                  // カード属性

    // nmUT_CardSeriesMaster
    public eCardGrowType GrowType;          // カードの成長タイプ

    // nmUT_CardSeriesMaster
    public bool EquipLimitNum;

    // nmUT_CardSeriesMaster
    public int MaxEvolutionStep;        // カードの最大進化段数

    /// <summary>
    /// 禁忌カードかどうか
    /// </summary>
    public bool SpecialEvolutionFlg;

    // nmUT_CardSeriesMaster
    public int BitConfig;           // ビットフラグによる設定

    // nmUT_CardMaster
    public int seriesMaxLevel;	// 進化シリーズ毎のレベル最大値

    // nmUT_SeriesMaster
    public int physicalValue;               // カードの初期物理パラメータ

    // nmUT_SeriesMaster
    public int maxPhysicalValue;	// 物理パラメータ最大値

    // nmUT_SeriesMaster
    public int magicValue;                  // カードの初期魔法パラメータ

    // nmUT_SeriesMaster
    public int maxMagicValue;       // 魔法パラメータ最大値

    // nmUT_CardSeriesMaster
    public int kiraStatusRate;              // キラ化時のパラメータの上昇倍率

    // nmUT_CardSeriesMaster
    public int experienceType;              // カードの熟練度タイプ

}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class CardSeriesMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardSeriesData> list = new System.Collections.Generic.List<CardSeriesData>();
}
