/*
 * ScriptableObject asset holding RaidbossData rows. PlatinaRaidbossData loads it by the resource
 * name "raidboss_m".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RaidbossMasterData : ScriptableObject
{
    [SerializeField]
    public List<RaidbossData> list = new List<RaidbossData>();
}
