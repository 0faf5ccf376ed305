using UnityEngine;
using System;

[Serializable]
public class AbilityData : response_BASE
{
}
