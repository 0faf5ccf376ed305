/*
 * Holds fullmoon drop fever rows, each pairing a fullmoon ID with a fever time and a lot value,
 * and a ScriptableObject that keeps the rows as a serialized list for Unity.
 */
using UnityEngine;
using System;


[Serializable]
public class FullmoonDropFeverData : response_BASE
{
    // nmUT_FullmoonDropFeverMaster
    public int FullmoonDropFeverId;		// フルムーンドロップフィーバーID

    // nmUT_FullmoonDropFeverMaster
    public int FullmoonId;	// フルムーンID

    // nmUT_FullmoonDropFeverMaster
    public int FeverTime;	// フィーバータイム

    // nmUT_FullmoonDropFeverMaster
    public int Lot;	// 確率
}

[Serializable]
public class FullmoonDropFeverMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public System.Collections.Generic.List<FullmoonDropFeverData> list = new System.Collections.Generic.List<FullmoonDropFeverData>();
}
