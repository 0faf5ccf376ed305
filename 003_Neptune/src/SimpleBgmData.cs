using UnityEngine;
using System;

/// <summary>
/// シンプルBGM情報
/// </summary>
[System.Serializable]
public class SimpleBgmData : SimpleData
{ }
