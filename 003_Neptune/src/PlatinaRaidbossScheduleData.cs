/*
 * Schedule rows placing a platinum raid boss in a group between StartTime and EndTime, both kept
 * as strings. PlatinaRaidbossScheduleMasterData stores the rows in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class PlatinaRaidbossScheduleData : response_BASE
{
    public int PlatinaRaidbossScheduleId;
    public int PlatinaRaidbossGroupId;
    public int PlatinaRaidbossId;
    public string StartTime;
    public string EndTime;
    public int Version;
}

[Serializable]
public class PlatinaRaidbossScheduleMasterData : ScriptableObject
{
    [SerializeField]
    public List<PlatinaRaidbossScheduleData> list = new List<PlatinaRaidbossScheduleData>();
}
