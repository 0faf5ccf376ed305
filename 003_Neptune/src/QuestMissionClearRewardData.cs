/*
 * Clear reward rows for quest missions, with a plain integer asset category, value and count,
 * linked by QuestMissionId. QuestMissionClearRewardMasterData stores the rows in a
 * ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestMissionClearRewardData : response_BASE
{
    public int QuestMissionClearRewardId;
    public int QuestMissionId;
    public int AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
}

[Serializable]
public class QuestMissionClearRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestMissionClearRewardData> list = new List<QuestMissionClearRewardData>();
}
