/*
 * Raid boss rows holding names, level, HP, a boss type, damage rates, weakness data, limits, scale
 * and layout offsets. After an update, the comma-separated WeakAttribute text is parsed into
 * WeakAttributeList. RaidBossJson is a separate set of position, scale and background values with
 * bg defaulting to 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[Serializable]
public class RaidbossData : response_BASE
{
    /// <summary>
    /// ボスユーザージョブのタイプ
    /// </summary>
    public enum eRaidbossType
    {
        /// <summary>
        /// Every member has an explicit number from 0 to 5, so a new member can go anywhere without
        /// renumbering the others.
        /// </summary>
        None = 0,
        Normal = 1,
        Rare = 2,
        KingEgg = 3,
        EventRare = 4,
        Platinum = 5,
    }
    public int RaidbossId;
    public string RaidbossName;
    public string RaidbossSubName;
    public string RaidbossDetail;
    public string RaidbossDetail2;
    public int RaidbossLevel;
    public int RaidbossMaxLevel;
    public int RaidbossAttribute;
    public int RaidbossHp;
    public int RaidbossHpMargin;
    public RaidbossData.eRaidbossType RaidbossType;
    public int ForceDamageRate;
    public int MagicDamageRate;
    public int WeakType;
    public string WeakAttribute;
    public List<int> WeakAttributeList;
    public int BattleLimitTime;
    public int SpecialRewardId;
    public float Scale;
    public float Scale2;
    public float Scale3;
    public float opAdjustX;
    public float opAdjustY;
    public RaidBossJson raidBossJson;
    public string UnityJson;


    protected override void UpdateInstance()
    {
        base.UpdateInstance();

        // Splits on commas and parses each piece with int.Parse, so "1,3" gives [1, 3] and
        // surrounding spaces are allowed. An empty string yields one empty piece and throws
        // FormatException, a null WeakAttribute throws NullReferenceException, and any non-numeric
        // piece also throws.
        this.WeakAttributeList = this.WeakAttribute.Split(',').ToList().ConvertAll(x => int.Parse(x));
    }
}

public class RaidBossJson : response_BASE
{
    public float x;
    public float y;
    public float sx;
    public float sy;
    public float t;
    /// <summary>
    /// bg starts at 1 for a newly constructed object; the other fields start at 0.
    /// </summary>
    public int bg = 1;
}
