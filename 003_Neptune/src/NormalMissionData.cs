/*
 * Row type for normal missions, linked to its category by NormalMissionCategoryId and holding a
 * level and a needed value. NormalMissionMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NormalMissionData : response_BASE
{
    public int NormalMissionId;
    public int NormalMissionCategoryId;
    public string MissionName;
    public string Description;
    public int Level;
    public int NeedValue;
}

public class NormalMissionMasterData : ScriptableObject
{
    [SerializeField]
    public List<NormalMissionData> list = new List<NormalMissionData>();
}
