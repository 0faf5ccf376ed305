/*
 * Unity asset holding the user level rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ユーザー経験値のマスターデータリスト.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class UserExperienceMasterData : ScriptableObject
{
    [SerializeField]
    public List<UserExperienceData> list = new List<UserExperienceData>();
}
