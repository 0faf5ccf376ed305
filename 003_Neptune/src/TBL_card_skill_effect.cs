/*
 * Holds the effects attached to card skills. Each row ties an effect type, target attribute,
 * target pattern, effect values and five generic parameters to a CardSkillId, so one skill can
 * have several effect rows. eCardSkillEffectType names EffectType codes, and CardData.IsRaidKiller
 * relies on IsRaidKiller here to find a raid-killer row for a card's skill.
 */
using UnityEngine;
using System;

// 各カードの持つ効果テーブルMaster.
[Serializable]
public class CardSkillEffectData : response_BASE
{
    /// <summary>
    /// データ側で作った配列
    /// </summary>
    public enum eCardSkillEffectType
    {
        // 属性比率アップ
        TYPE_UP_ATTRIBUTE = 23,
        // 属性比率ダウン
        TYPE_DOWN_ATTRIBUTE = 33,
        // カードの種又はカードの属性の比率ダウン
        TYPE_DOWN_TYPE = 34,
        // レイドキラー
        TYPE_RAID_KILLER = 40,
    }
    
    /// <summary>
    /// 表示用配列
    /// </summary>
    public enum eCardSkillEffectViewType
    {
        // 属性比率アップ
        ATTR_FIRE = 0,
        /// <summary>
        /// Members after ATTR_FIRE take consecutive values, so each up entry is even and its down
        /// entry is the next odd number: ATTR_FIRE 0, ATTR_FIRE_DOWN 1, ATTR_ICE 2, through
        /// ATTR_DARK_DOWN 9. The attribute order matches CardData.AttributeIndex, so AttributeIndex
        /// 2 (THUNDER) times 2 is 4, which is ATTR_THUNDER.
        /// </summary>
        ATTR_FIRE_DOWN,
        ATTR_ICE,
        ATTR_ICE_DOWN,
        ATTR_THUNDER,
        ATTR_THUNDER_DOWN,
        ATTR_LIGHT,
        ATTR_LIGHT_DOWN,
        ATTR_DARK,
        ATTR_DARK_DOWN,

        // カードの種類比率のダウン
        TYPE_FIGHTER,
        /// <summary>
        /// The type entries continue from 10 (TYPE_FIGHTER) to 17 (TYPE_MACHINE_DOWN). SPEED comes
        /// before MAGIC here, unlike eCardType where MAGIC is 2 and SPEED is 3, so the two enums do
        /// not line up by value.
        /// </summary>
        TYPE_FIGHTER_DOWN,
        TYPE_SPEED,
        TYPE_SPEED_DOWN,
        TYPE_MAGIC,
        TYPE_MAGIC_DOWN,
        TYPE_MACHINE,
        TYPE_MACHINE_DOWN,
    }

    // nmUT_CardSkillEffectMaster
    public int CardSkillEffectId;           // カードスキル効果ID

    // nmUT_CardSkillEffectMaster
    public int CardSkillId;                 // カードスキルID

    // nmUT_CardSkillEffectMaster
    public int EffectType;                  // 効果タイプ

    // nmUT_CardSkillEffectMaster
    public int EffectAttribute;             // 効果対象属性

    // nmUT_CardSkillEffectMaster
    public int EffectTarget;                // エフェクト対象パターン

    // nmUT_CardSkillEffectMaster
    public int EffectValue;                 // 効果値

    // nmUT_CardSkillEffectMaster
    public int MaxEffectValue;              // 効果値_Max

    // nmUT_CardSkillEffectMaster
    public int Param1;

    // nmUT_CardSkillEffectMaster
    public int Param2;

    // nmUT_CardSkillEffectMaster
    public int Param3;

    // nmUT_CardSkillEffectMaster
    public int Param4;

    // nmUT_CardSkillEffectMaster
    public int Param5;

    /// <summary>
    /// 妨害付きカードの効果かどうか
    /// </summary>
    public bool IsRaidKiller
    {
        get
        {
            // EffectType is a plain int from the data, so it is compared with the enum's numeric
            // value 40; any other code, including the other listed types, gives false.
            if (EffectType == (int)eCardSkillEffectType.TYPE_RAID_KILLER)
            {
                return true;
            }
            return false;
        }
    }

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
public class CardSkillEffectMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardSkillEffectData> list = new System.Collections.Generic.List<CardSkillEffectData>();
}
