/*
 * Row type for quest missions, linked to a stage and a prerequisite mission. Each row holds
 * stamina cost, experience and money ranges, group ids for enemies, drops and combos, field and
 * environment settings, music, and integer open and close times. QuestMissionMasterData stores the
 * rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestMissionData : response_BASE
{
    public int QuestMissionId;
    public int QuestStageId;
    public int Priority;
    public string Name;
    public string Description;
    public int Type;
    public int PrerequisiteQuestMissionId;
    public int NeedStamina;
    /// <summary>
    /// The minimum and maximum experience and money come as pairs of bounds, and the row does not
    /// enforce that the minimum is not greater than the maximum.
    /// </summary>
    public int MinExp;
    public int MaxExp;
    public int MinMoney;
    public int MaxMoney;
    public int RaidbossLot;
    public int EnemyStep;
    public int EnemyGroupId;
    public int DropGroupId;
    public int ComboGroupId;
    public int CompItemRate;
    public int FieldArea;
    public int FieldBase;
    public int FieldType;
    public int Background;
    public int Sky;
    public int TimeZone;
    public int Weather;
    public int Cloud;
    public int Flare;
    public int EnvironmentSound;
    public int Bgm;
    public int BgmIntroFlg;
    public int OpenTime;
    public int CloseTime;
}

[Serializable]
public class QuestMissionMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestMissionData> list = new List<QuestMissionData>();
}
