/*
 * Holds the boss of a fullmoon area: the fullmoon and area it belongs to, the stamina it costs,
 * the experience and money it grants, its attack count, and the reward group paid out on defeat.
 * FullmoonAreaBossMasterData keeps all rows as a serialized list so Unity can store the table.
 */
using UnityEngine;
using System;


[Serializable]
public class FullmoonAreaBossData : response_BASE
{
    // nmUT_FullmoonAreaBossMaster
    public int FullmoonAreaBossId;		// フルムーンエリアボスID

    // nmUT_FullmoonAreaBossMaster
    public int FullmoonId;  // フルムーンID

    // nmUT_FullmoonAreaBossMaster
    public int FullmoonAreaId;  // フルムーンエリアID

    // nmUT_FullmoonAreaBossMaster
    public int NeedStamina; // 必要BP

    // nmUT_FullmoonAreaBossMaster
    public int Exp; // 獲得経験値

    // nmUT_FullmoonAreaBossMaster
    public int Money;   // 獲得ガル

    // nmUT_FullmoonAreaBossMaster
    public int AttackCount; // 攻撃回数

    // nmUT_FullmoonAreaBossMaster
    public int RewardGroupId;   // 撃破時の報酬群ID
}

[Serializable]
public class FullmoonAreaBossMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public System.Collections.Generic.List<FullmoonAreaBossData> list = new System.Collections.Generic.List<FullmoonAreaBossData>();
}
