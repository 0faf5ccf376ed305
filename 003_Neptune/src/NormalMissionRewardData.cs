/*
 * Reward rows keyed by NormalMissionId, holding an integer asset category, value and count, a
 * receive flag and a message. NormalMissionRewardMasterData stores them in a ScriptableObject
 * asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NormalMissionRewardData : response_BASE
{
    public int NormalMissionId;
    public int AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
    public int PrizeReceiveFlg;
    public string PrizeMsg;
}

[Serializable]
public class NormalMissionRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<NormalMissionRewardData> list = new List<NormalMissionRewardData>();
}
