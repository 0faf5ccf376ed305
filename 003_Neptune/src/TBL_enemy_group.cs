/*
 * Links enemies to world quests: each row names a quest and an enemy under an EnemyGroupId, and
 * EnemyGroupMasterData stores the rows as a serialized list for Unity.
 */
using UnityEngine;
using System;

[Serializable]
public class EnemyGroupData : response_BASE
{
    // TBL_enemy_group
    public int EnemyGroupId;                // WorldQuestId+連番（3桁）

    // TBL_enemy_group
    public int WorldQuestId;                // 出てくるクエスト

    // TBL_enemy_group
    public int EnemyId;                     // EnemyId
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class EnemyGroupMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<EnemyGroupData> list = new System.Collections.Generic.List<EnemyGroupData>();
}
