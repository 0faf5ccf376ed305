using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One reward row for a platinum raid boss.
/// </summary>
[Serializable]
public class PlatinaRaidbossRewardData : response_BASE
{
    /// <summary>
    /// 報酬の種類
    /// </summary>
    public enum eRewardType
    {
        None = 0,
		/** 初回アタック報酬 */
		FirstAttack = 1,
		/** 初回アタック報酬２（足切り） */
		FirstAttackOver = 2,
		// The history's win and misfire rewards; no reward row shows their numbers, so they follow.
		Success,
		Flop,
    }

    public masterDataManager.eAssetCategory AssetCategoryId;
    public int AssetValue;
    public int AssetNum;
    public int PlatinaRaidbossRewardId;
    public int PlatinaRaidbossId;
    public PlatinaRaidbossRewardData.eRewardType RewardType;
    /// <summary>
    /// Per the comment above, the item category changes with Lot for special rewards.
    /// </summary>
    public int Lot;                // 特殊報酬で使用。LotごとにItemCategoryが変化する
    public int Version;
}

/// <summary>
/// Asset that holds every platinum raid boss reward row.
/// </summary>
[Serializable]
public class PlatinaRaidbossRewardMasterData : ScriptableObject
{
    [SerializeField]
    public List<PlatinaRaidbossRewardData> list = new List<PlatinaRaidbossRewardData>();
}
