using UnityEngine;
using System;

[Serializable]
public class BattleTowerWinCountRewardData : response_BASE
{
}
