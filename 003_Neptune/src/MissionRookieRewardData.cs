/*
 * Reward rows for beginner missions, linked to a mission by BeginnerMissionId. Each names an asset
 * category, value and count, a prize message and a receive flag, and MissionRookieRewardMasterData
 * stores them in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionRookieRewardData : response_BASE
{
    public masterDataManager.eAssetCategory AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
    public int BeginnerMissionRewardId;
    public int BeginnerMissionId;
    public string PrizeMsg;
    public int PrizeReceiveFlg;
}

public class MissionRookieRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<MissionRookieRewardData> list = new List<MissionRookieRewardData>();
}
