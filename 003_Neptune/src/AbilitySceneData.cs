using UnityEngine;
using System;

[Serializable]
public class AbilitySceneData : response_BASE
{
}
