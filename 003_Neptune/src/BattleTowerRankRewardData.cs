using UnityEngine;
using System;

[Serializable]
public class BattleTowerRankRewardData : response_BASE
{
}
