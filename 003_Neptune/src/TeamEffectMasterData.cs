/*
 * Unity asset holding the team effect rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チーム効果のマスターデータリスト.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TeamEffectMasterData : ScriptableObject
{
    [SerializeField]
    public List<TeamEffectData> list = new List<TeamEffectData>();
}
