/*
 * Row type for platinum raid bosses that links a PlatinaRaidbossId to a RaidbossId and resolves
 * that id to the matching RaidbossData when the instance updates. PlatinaRaidbossMasterData stores
 * the rows in a ScriptableObject asset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class PlatinaRaidbossData : response_BASE
{
    public enum ePlatinaRaidbossId
    {
        None = 0,
        
        LittleId = 1,
        BigId = 2,
    }

    public int PlatinaRaidbossId;
    public int RaidbossId;
    public int Version;
    public RaidbossData RaidData;

    protected override void UpdateInstance()
    {
        // Loads the "raidboss_m" asset through Resources.Load on every call. List.Find then takes
        // the first row with an equal RaidbossId, leaving RaidData null when none matches.
        base.UpdateInstance();

        RaidbossMasterData RaidbossMasterData = Resources.Load("raidboss_m") as RaidbossMasterData;
        this.RaidData = RaidbossMasterData.list.Find(x => x.RaidbossId == this.RaidbossId);
    }
}

[Serializable]
public class PlatinaRaidbossMasterData : ScriptableObject
{
    [SerializeField]
    public List<PlatinaRaidbossData> list = new List<PlatinaRaidbossData>();
}
