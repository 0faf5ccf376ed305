using UnityEngine;
using System;

[Serializable]
public class AvatarGachaJobMappingData : response_BASE
{
}
