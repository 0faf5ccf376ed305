using UnityEngine;
using System;

[Serializable]
public class AbilityEffectTypeMessageData : response_BASE
{
}
