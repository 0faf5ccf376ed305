using UnityEngine;
using System;

[Serializable]
public class AvalonGachaData : response_BASE
{
}
