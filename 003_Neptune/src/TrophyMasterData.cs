/*
 * Unity asset holding the trophy rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 称号のマスターデータリスト.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TrophyMasterData : ScriptableObject
{
    [SerializeField]
    public List<TrophyData> list = new List<TrophyData>();
}
