/*
 * Row type for quest worlds, holding priority, type, a prerequisite world and integer open and
 * close times, plus two enums labeled through RsEnumAlias. QuestWorldMasterData stores the rows in
 * a ScriptableObject asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class QuestWorldData : response_BASE
{
    public enum eWorldType
    {
        /// <summary>
        /// No explicit numbers are given, so Tutorial is 0, Normal 1 and Another 2. Each member
        /// also carries a Japanese label string.
        /// </summary>
        [RsEnumAlias("チュートリアル")]Tutorial,
        [RsEnumAlias("通常")]Normal,
        [RsEnumAlias("異界")]Another,
    }

    public enum eWorldIdRank
    {
        /// <summary>
        /// None is 0 and World1 to World7 are 1 to 7, labeled with the ranks E, D, C, B, A, S and
        /// SS in that order.
        /// </summary>
        [RsEnumAlias("なし")]None,
        [RsEnumAlias("E")]World1,
        [RsEnumAlias("D")]World2,
        [RsEnumAlias("C")]World3,
        [RsEnumAlias("B")]World4,
        [RsEnumAlias("A")]World5,
        [RsEnumAlias("S")]World6,
        [RsEnumAlias("SS")]World7,
    }


    public int QuestWorldId;
    public int Priority;
    public string Name;
    public string Description;
    public int Type;
    public int PrerequisiteQuestWorldId;
    public int OpenTime;
    public int CloseTime;
}

[Serializable]
public class QuestWorldMasterData : ScriptableObject
{
    [SerializeField]
    public List<QuestWorldData> list = new List<QuestWorldData>();
}
