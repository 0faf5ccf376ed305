using UnityEngine;
using System;

[Serializable]
public class AbilityEffectTypeData : response_BASE
{
}
