using UnityEngine;
using System;

[Serializable]
public class AbilityEffectData : response_BASE
{
}
