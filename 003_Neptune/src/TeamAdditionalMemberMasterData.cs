/*
 * Unity asset wrapping the list of team slot expansion rows; the list starts empty, never null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チーム追加スロットマスターリスト.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TeamAdditionalMemberMasterData : ScriptableObject
{
    [SerializeField]
    public List<TeamAdditionalMemberData> list = new List<TeamAdditionalMemberData>();
}
