using UnityEngine;
using System;

[Serializable]
public class AvalonGachaJobMappingData : response_BASE
{
}
