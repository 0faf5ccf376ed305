/*
 * Stage completion reward rows holding a typed asset category, value and count, linked by
 * QuestStageId and carrying a version. QuestStageCompleteRewardMasterData stores them in a
 * ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestStageCompleteRewardData : response_BASE
{
    public masterDataManager.eAssetCategory AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
    public int QuestStageCompleteRewardId;
    public int QuestStageId;
    public int Version;
}

[Serializable]
public class QuestStageCompleteRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestStageCompleteRewardData> list = new List<QuestStageCompleteRewardData>();
}
