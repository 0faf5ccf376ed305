using UnityEngine;
using System;

/// <summary>
/// Scale is an integer, and the code here does not say how it is converted to a display scale.
/// </summary>
[Serializable]
public class EnemyData : response_BASE
{
    /// <summary>
    /// 敵のモデル格納
    /// </summary>
    // TBL_enemy
    public int EnemyId;                     // 敵のModel ID

    /// <summary>
    /// 敵の名前格納
    /// </summary>
    // TBL_enemy
    public string EnemyName;                // 敵の名前

    /// <summary>
    /// 敵のHP格納
    /// </summary>
    // TBL_enemy
    public int Hp;                          // 敵のHP

    /// <summary>
    /// 敵のスケール格納
    /// </summary>
    // TBL_enemy
    public int Scale;                       // 敵のスケール

    /// <summary>
    /// 経験値の最小値
    /// </summary>
    // TBL_enemy
    public int ExpRangeMin;                 // 経験値の最小値

    /// <summary>
    /// 経験値の最大値
    /// </summary>
    // TBL_enemy
    public int ExpRangeMax;                 // 経験値の最大値
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class EnemyMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<EnemyData> list = new System.Collections.Generic.List<EnemyData>();
}
