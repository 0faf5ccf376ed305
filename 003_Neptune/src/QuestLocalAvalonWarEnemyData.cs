/*
 * Row type for enemies in a local war mode, pairing an enemy id and display name with a job avatar
 * id. QuestLocalAvalonWarEnemyMasterData stores the rows in a ScriptableObject.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestLocalAvalonWarEnemyData : response_BASE
{
    public int AvalonWarEnemyId;
    public string EnemyName;
    public int JobAvatarId;
}

public class QuestLocalAvalonWarEnemyMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestLocalAvalonWarEnemyData> list = new List<QuestLocalAvalonWarEnemyData>();
}
