using UnityEngine;
using System;

[Serializable]
public class AbilityTextData : response_BASE
{
}
