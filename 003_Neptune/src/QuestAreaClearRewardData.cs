/*
 * Area clear reward rows holding a typed asset category, an asset value and a count, linked to an
 * area by QuestAreaId. QuestAreaClearRewardMasterData stores them in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestAreaClearRewardData : response_BASE
{
    public masterDataManager.eAssetCategory AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
    public int QuestAreaClearRewardId;
    public int QuestAreaId;
}

[Serializable]
public class QuestAreaClearRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestAreaClearRewardData> list = new List<QuestAreaClearRewardData>();
}
