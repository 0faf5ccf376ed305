/*
 * Unity asset holding the role card rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 役職カードのマスターデータ.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TeamRoleMasterData : ScriptableObject
{
    [SerializeField]
    public List<TeamRoleData> list = new List<TeamRoleData>();
}
