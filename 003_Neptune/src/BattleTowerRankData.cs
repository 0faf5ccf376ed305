using UnityEngine;
using System;

[Serializable]
public class BattleTowerRankData : response_BASE
{
}
