/*
 * Unity asset holding the validation dialog message rows; the list starts empty rather than null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// バリデートメッセージリスト.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class ValidateDialogMessageMasterData : ScriptableObject
{
    [SerializeField]
    public List<ValidateDialogMessageData> list = new List<ValidateDialogMessageData>();
}
