/*
 * Row type for normal mission categories, holding a name, a description and a typed MissionType.
 * NormalMissionCategoryMasterData stores the rows in a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NormalMissionCategoryData : response_BASE
{
    public int NormalMissionCategoryId;
    public string Name;
    public string Description;
    public MISSION_TYPE MissionType;

    /// <summary>
    /// AREA_CLEAR is set to 1 and the members after it count up, from MAX_BATTLE_POWER at 2 to
    /// FRIEND at 11 and TARGET_ITEM_NUM at 12. NONE is explicitly 0 even though it is listed last,
    /// so inserting a member above it shifts every number after the insertion point.
    /// </summary>
    public enum MISSION_TYPE
    {
        AREA_CLEAR = 1,                 // フィールドクリア
        MAX_BATTLE_POWER,           // 最大戦闘力
        BATTLE_TOWER_WIN,           // バトルタワー連勝記録
        LEVEL,                      // レベル
        WEAPON_COLLECTION,          // 武器コレクション
        ARMOR_COLLECTION,           // 防具コレクション
        AVATAR,                     // アバターコレクション
        JOB_MASTER,                 // ジョブマスター達成数
        EVOLUTION,                  // 武器強化
        AREA_CLEAR_2,				// フィールドクリア(個数)
        FRIEND,						// 初フレンド

		TARGET_ITEM_NUM,			// ターゲットアイテム数
		NONE = 0,					// なし
    }
}

public class NormalMissionCategoryMasterData : ScriptableObject
{
    [SerializeField]
    public List<NormalMissionCategoryData> list = new List<NormalMissionCategoryData>();
}
