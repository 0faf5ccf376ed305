/*
 * Represents one card master row and derives its displayed stats from the matching series row,
 * which the private SeriesData property looks up through masterDataManager by CardSeriesId and
 * caches. Base physical and magic values come from the series' initial values, scaled by
 * kiraStatusRate when KiraFlg is set (10000 means ×1) and rounded down to a multiple of ten.
 * Values at a given level are interpolated linearly between the series' initial and maximum values
 * by GetCardStatusValue, with seriesMaxLevel as the top level. The attack and defense getters
 * expose those values only for the matching card kind, and IsRaidKiller checks the skill effect
 * table for this card's skill.
 */
using UnityEngine;
using System;

// カードデータMaster.
[Serializable]
public class CardData : response_BASE
{
    public static int MAX_CARD_NUMBER = 300;    // カードは300枚
    static public int MAX_CARD_DECOMPO_NUMBER = 20; // 一回に分解できるカードの個数
    public const int CARD_ID_SAKURA = 3937;
    public const int CARD_ID_GAY = 4045;
    public const int CARD_ID_RODRI = 4117;
    public const int CARD_ID_LAPIS = 4225;
    public const int CARD_ID_EXCALIBUR = 4297;
    public const int CARD_ID_DAMOCLES = 4345;
                            
    /// <summary>
    /// Gets the last skill level.
    /// </summary>
    /// <value>The last skill level.</value>
    public static int LastSkillLevel
    {
        // Fixed at 8; no master data is consulted.
        get
        {
            return 8;
        }
    }

    /// <summary>
    /// カードの進化可能ステップ
    /// </summary>
    /// <value>The last evolution step.</value>
    public int LastEvolutionStep
    {
        get
        {
            return SeriesData.MaxEvolutionStep;
        }
    }

    /// <summary>
    /// カードパラメータ計算。
    /// </summary>
    /// <value>The total value.</value>
    public int TotalValue
    {
        get
        {
            // Sums the level-independent base values; each is already kira-scaled and rounded to
            // tens, so the total is a multiple of ten as well.
            return PhysicalValue + MagicValue;
        }
    }

    /// <summary>
    /// カードパラメータ計算。
    /// </summary>
    /// <value>The total value.</value>
    public int MaxTotalValue
    {
        get
        {
            // Sums the values at this card's own MaxLevel rather than at the series top level; see
            // MaxPhysicalValue.
            return MaxPhysicalValue + MaxMagicValue;
        }
    }

    /// <summary>
    /// 渡された初期値と最大値でパラメータを出力
    /// </summary>
    /// <returns>The card status value.</returns>
    /// <param name="targetLevel">カードのLv</param>
    /// <param name="maxLevel">カードの最大Lv</param>
    /// <param name="initValue">カードの初期値</param>
    /// <param name="maxValue">カードの最大値</param>
    /// <param name="kiraRate">キラカードの倍率</param>
    public static int GetCardStatusValue(int targetLevel, int maxLevel, int initValue, int maxValue, int kiraRate)
    {
        // Levels are shifted to zero-based steps, so level 1 (or anything below it) gives step 0
        // and returns the initial value. maxLevel_cal is never below 1, which keeps the division
        // below from dividing by zero even when maxLevel is 0 or 1.
        int targetLevel_cal = targetLevel > 1 ? targetLevel - 1 : 0;
        int maxLevel_cal = maxLevel > 1 ? maxLevel - 1 : 1;

        // kiraRate is in units of 1/10000, so 10000 leaves values unchanged and initValue 1000
        // with rate 12000 becomes 1200. Both ends are scaled before interpolating, so the whole
        // curve is scaled.
        initValue = Mathf.FloorToInt((float)initValue * (float)kiraRate / 10000);
        maxValue = Mathf.FloorToInt((float)maxValue * (float)kiraRate / 10000);

        // (現在のレベル - 1) × (最大値 - 初期値) ÷ (最大レベル - 1) ＋ 初期値
        float value = 0;
        if (maxLevel_cal > 0)
        {
            // The multiply and divide run in int arithmetic before the float cast, so the step
            // part is truncated toward zero. Example: level 5 of 9 with init 100 and max 500 gives
            // 4 * 400 / 8 = 200, plus 100 = 300.
            value = Mathf.Floor((float)(targetLevel_cal * (maxValue - initValue) / maxLevel_cal)) + initValue;
        }
        else
        {
            value = maxValue;
        }

        // Caps levels past maxLevel at the maximum and forces the exact maximum at the top level,
        // so integer truncation cannot leave the last level below maxValue.
        if (value > maxValue || (targetLevel == maxLevel))
        {
            value = maxValue;
        }

        // 一の位で切捨て
        int val = Mathf.FloorToInt(Mathf.Floor(value / 10.0f) * 10);
        return val;
    }

    /// <summary>
    /// Each attribute is a single bit, and the values match CardSeriesData.eCardAttribute number
    /// for number, which the cast in the Attribute getter depends on.
    /// </summary>
    public enum eCardAttribute
    {
        [RsEnumAlias("なし")]
        NONE = 0,

        [RsEnumAlias("火")]
        FIRE = 0x01,

        [RsEnumAlias("氷")]
        ICE = 0x02,

        [RsEnumAlias("雷")]
        THUNDER = 0x04,

        [RsEnumAlias("光")]
        LIGHT = 0x08,

        [RsEnumAlias("闇")]
        DARK = 0x10,

        [RsEnumAlias("全")]
        ALL_ATTRIBUTE = 0x20,
    }

    public enum eCardRare
    {
        [RsEnumAlias("なし")]
        NONE = 0,

        [RsEnumAlias("N")]
        STAR1 = 1,

        [RsEnumAlias("R")]
        STAR2 = 2,

        [RsEnumAlias("RR")]
        STAR3 = 3,

        [RsEnumAlias("SR")]
        STAR4 = 4,

        [RsEnumAlias("SSR")]
        STAR5 = 5,

        [RsEnumAlias("LR")]
        STAR6 = 6,

        [RsEnumAlias("GR")]
        STAR7 = 7,

        RARE_A = 8,
    }

    /// <summary>
    /// eCardType, eCardKind, eCardCategory and eCardGrowType repeat the numbering of the same-named
    /// enums in CardSeriesData; the getters below convert between them by casting the numeric
    /// value, so both sides must keep equal values.
    /// </summary>
    public enum eCardType
    {
        [RsEnumAlias("なし")]
        NONE = 0,

        [RsEnumAlias("戦士")]
        FIGHTER = 1,

        [RsEnumAlias("魔導")]
        MAGIC = 2,

        [RsEnumAlias("疾風")]
        SPEED = 3,

        [RsEnumAlias("機工")]
        MACHINE = 4,
    }

    public enum eCardKind
    {
        [RsEnumAlias("なし")]
        NONE = 0,

        [RsEnumAlias("攻撃")]
        ATTACK = 1,

        [RsEnumAlias("防御")]
        DEFENSE = 2,
    }

    public enum eCardCategory
    {
        NONE = 0,

        SORD = 1,
    }

    public enum eCardGrowType
    {
        NONE = 0,

        PRECOCIOUS = 1,

        NORMAL = 2,

        MATURE_LATE = 3,
    }

    // nmUT_CardMaster
    public int CardId;                     // CARD ID

    // nmUT_CardMaster
    public int CardSeriesId;               // カードの種類

    // nmUT_CardMaster
    public eCardRare Rare;                 // レアリティ

    // nmUT_CardMaster
    public int CardSkillId;                // カードスキルID

    // nmUT_CardMaster
    public int MaxLevel;                   // カード最大レベル

    public int Cost;                       // カードのコスト

    public int Price;                      // カードの価格

    public int PrizeRise;

    public int EvolutionStep;              // カードの進化段数

    public bool KiraFlg;                   // キラカードかどうか

    /// <summary>
    /// Maps each single attribute bit to a slot from 0 to 4 (FIRE 0 through DARK 4). NONE,
    /// ALL_ATTRIBUTE and any combined value fall through to 0, the same slot as FIRE.
    /// </summary>
    public int AttributeIndex{
        get{ 
            switch (Attribute) {
                case eCardAttribute.FIRE:
                    return 0;
                case eCardAttribute.ICE:
                    return 1;
                case eCardAttribute.THUNDER:
                    return 2;
                case eCardAttribute.LIGHT:
                    return 3;
                case eCardAttribute.DARK:
                    return 4;
            }

            return 0;
        }
    }

    // nmUT_SeriesMaster
    public int PhysicalValue               // カードの初期物理パラメータ
    {
        get
        {
            int value = SeriesData.physicalValue;
            // A non-kira card uses rate 10000, which leaves the value unscaled.
            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;
            int kira = Mathf.FloorToInt((float)value * (float)rate / 10000);
            // kira / 10 is integer division done before the float cast, so this truncates to tens:
            // 1234 becomes 1230.
            return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
        }
    }

    public int MaxPhysicalValue
    {
        get
        {
            int value = SeriesData.physicalValue;
            int max = SeriesData.maxPhysicalValue;

            int series = SeriesData.seriesMaxLevel;
            int level = MaxLevel;
            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

            // When the card's own MaxLevel equals the series top level, the scaled series maximum
            // is returned directly. Otherwise the value is interpolated at MaxLevel: MaxLevel 40
            // in a series with top level 80, initial 100 and maximum 500 gives 39 * 400 / 79 =
            // 197, plus 100 = 297, rounded to 290.
            if (MaxLevel == series)
            {
                int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
                return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
            }

            return GetCardStatusValue(level, series, value, max, rate);
        }
    }

    /// <summary>
    /// 最大レベル指定時の物理値
    /// </summary>
    /// <value>The value of the physical value max level.</value>
    public int PhysicalValueMaxLevel
    {
        get
        {
            int value = SeriesData.physicalValue;
            int max = SeriesData.maxPhysicalValue;

            int series = SeriesData.seriesMaxLevel;
            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

            if (MaxLevel == series)
            {
                int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
                return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
            }

            // Passing the series top level as both target and maximum makes GetCardStatusValue
            // return the scaled maximum, so for non-negative maxima both branches give the series
            // maximum rounded down to tens, whatever the card's MaxLevel is.
            return GetCardStatusValue(series, series, value, max, rate);
        }
    }
    public int GetPhysicalValue(int _level)
    {
        int value = SeriesData.physicalValue;
        int max = SeriesData.maxPhysicalValue;
        int series = SeriesData.seriesMaxLevel;
        int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

        // A level equal to the series top returns the maximum directly. Other levels interpolate:
        // levels 1 and below give the initial value, and levels above the top are capped at the
        // maximum when the maximum exceeds the initial value.
        if (_level == series)
        {
            int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
            return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
        }

        return GetCardStatusValue(_level, series, value, max, rate);
    }

    // nmUT_SeriesMaster
    public int MagicValue                  // カードの初期魔法パラメータ
    {
        get
        {
            // Applies the same kira scaling and rounding to tens as PhysicalValue, using the
            // series magic value.
            int value = SeriesData.magicValue;

            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;
            int kira = Mathf.FloorToInt((float)value * (float)rate / 10000);

            return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
        }
    }

    public int MaxMagicValue
    {
        // Magic counterpart of MaxPhysicalValue, using magicValue and maxMagicValue under the same
        // level and kira rules.
        get
        {
            int value = SeriesData.magicValue;
            int max = SeriesData.maxMagicValue;

            int series = SeriesData.seriesMaxLevel;
            int level = MaxLevel;
            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

            if (MaxLevel == series)
            {
                int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
                return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);

            }

            return GetCardStatusValue(level, series, value, max, rate);
        }
    }

    /// <summary>
    /// 最大レベル指定時の魔法値
    /// </summary>
    /// <value>The value of the magic value max level.</value>
    public int MagicValueMaxLevel
    {
        // Magic counterpart of PhysicalValueMaxLevel; it likewise yields the scaled series maximum
        // rounded to tens.
        get
        {
            int value = SeriesData.magicValue;
            int max = SeriesData.maxMagicValue;

            int series = SeriesData.seriesMaxLevel;
            int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

            if (MaxLevel == series)
            {
                int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
                return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);

            }

            return GetCardStatusValue(series, series, value, max, rate);
        }
    }

    /// <summary>
    /// Magic counterpart of GetPhysicalValue, with the same handling of the top level, of levels 1
    /// and below, and of levels past the top.
    /// </summary>
    public int GetMagicValue(int _level)
    {
        int value = SeriesData.magicValue;
        int max = SeriesData.maxMagicValue;
        int series = SeriesData.seriesMaxLevel;
        int rate = KiraFlg ? SeriesData.kiraStatusRate : 10000;

        if (_level == series)
        {
            int kira = Mathf.FloorToInt((float)max * (float)rate / 10000);
            return Mathf.FloorToInt(Mathf.Floor((float)(kira / 10)) * 10);
        }

        return GetCardStatusValue(_level, series, value, max, rate);
    }

    // nmUT_SeriesMaster
    public eCardGrowType GrowType          // カードの成長タイプ
    {
        get
        {
            return (eCardGrowType)SeriesData.GrowType;
        }
    }

    /// <summary>
    /// カード経験値テーブルタイプ
    /// </summary>
    // nmUT_SeriesMaster
    public int ExperienceType
    {
        get
        {
            return SeriesData.experienceType;
        }
    }

    /// <summary>
    /// 禁忌カードかどうか
    /// </summary>
    public bool SpecialEvolutionFlg
    {
        get
        {
            return SeriesData.SpecialEvolutionFlg;
        }
    }

    /// <summary>
    /// カード効果：妨害かどうか
    /// </summary>
    public bool IsRaidKiller
    {
        get
        {
            // Returns false when CardSkillId has no skill row. Otherwise it returns true if any
            // effect row for that skill has EffectType 40, found by a linear search of
            // MasterSkillEffectList on every call.
            var skillData = masterDataManager.Instance.GetCardSkillData(CardSkillId);
            if (skillData == null)
            {
                return false;
            }

            var skillEffect = masterDataManager.Instance.MasterSkillEffectList.Find(x =>
                x.CardSkillId == skillData.CardSkillId && x.IsRaidKiller);

            if (skillEffect != null)
            {
                return true;
            }

            return false;
        }
    }

    // nmUT_SeriesMaster
    public int BitConfig
    {
        get
        {
            // Looks the series up directly rather than through the cached SeriesData, and returns
            // 0 (no flags) when CardSeriesId has no series row. The bits are those of
            // CardSeriesData.eCardBitConfig.
            var seriesData = masterDataManager.Instance.GetCardSeriesData(CardSeriesId);
            if (seriesData == null)
            {
                return 0;
            }
            return seriesData.BitConfig;
        }
    }

    public string Name { get { return SeriesData.CardName; } }

    public string Description { get { return SeriesData.CardDescription; } }

    public eCardKind CardKindId { get { return (eCardKind)SeriesData.CardKindId; } }

    public eCardCategory CardCategoryId { get { return (eCardCategory)SeriesData.CardCategoryId; } }

    public eCardType CardTypeId { get { return (eCardType)SeriesData.CardTypeId; } }

    public eCardAttribute Attribute { get { return (eCardAttribute)SeriesData.Attribute; } }

    public int PhysicalAtk
    {
        get
        {
            // Only attack cards report physical attack, and PhysicalDef below reports only for
            // defense cards, so a card never has both and a NONE kind has neither.
            if (CardKindId == eCardKind.ATTACK)
            {
                return PhysicalValue;
            }
            else
            {
                return 0;
            }
        }
    }

    public int PhysicalDef
    {
        get
        {
            if (CardKindId == eCardKind.DEFENSE)
            {
                return PhysicalValue;
            }
            else
            {
                return 0;
            }
        }
    }

    public int MagicAtk
    {
        get
        {
            // Same split by kind as PhysicalAtk and PhysicalDef, applied to the magic value.
            if (CardKindId == eCardKind.ATTACK)
            {
                return MagicValue;
            }
            else
            {
                return 0;
            }
        }
    }

    public int MagicDef
    {
        get
        {
            if (CardKindId == eCardKind.DEFENSE)
            {
                return MagicValue;
            }
            else
            {
                return 0;
            }
        }
    }

    // utility.
    CardSeriesData SeriesData 
    { 
        get 
        {
            // The row is loaded on first use and kept. A null result is not cached, so a missing
            // series is looked up again on the next access, and stat getters that read through it
            // throw NullReferenceException on member access. Changing CardSeriesId after a
            // successful load does not refresh the cache.
            if (_seriesData == null)
            {
                _seriesData = masterDataManager.Instance.GetCardSeriesData(CardSeriesId);
            }
            return _seriesData;
        }
    }
    CardSeriesData _seriesData = null;

    protected override void UpdateInstance()
    {
        // Only forwards to the base implementation, so the cached series row is left as it is.
        base.UpdateInstance();
    }
}
