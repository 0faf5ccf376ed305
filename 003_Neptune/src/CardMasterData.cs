using UnityEngine;
using System;

// カードデータMaster.
[Serializable]
public class CardMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<CardData> list = new System.Collections.Generic.List<CardData>();
}
