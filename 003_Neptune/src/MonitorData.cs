/*
 * Row type pairing a monitor id and name with an integer value and a description.
 * MonitorMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MonitorData : response_BASE
{
    public int MonitorId;
    public string Name;
    public int MonitorValue;
    public string Description;
}

[Serializable]
public class MonitorMasterData : ScriptableObject
{
    [SerializeField]
    public List<MonitorData> list = new List<MonitorData>();
}
