using UnityEngine;
using System;

[Serializable]
public class BattleSEData : response_BASE
{
}
