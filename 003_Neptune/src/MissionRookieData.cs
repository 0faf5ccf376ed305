/*
 * Row type for beginner missions, holding a name, a description, a mission type, a target value
 * and a completion flag. MissionRookieMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionRookieData : response_BASE
{
    public int BeginnerMissionId;
    public string Name;
    public string Description;
    public int MissionType;
    public int TargetValue;
    public int CompFlg;
}

public class MissionRookieMasterData : ScriptableObject
{
    [SerializeField]
    public List<MissionRookieData> list = new List<MissionRookieData>();
}
