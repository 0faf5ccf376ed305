/*
 * Unity asset holding key and value text pairs in a list; nothing here prevents duplicate keys,
 * and no lookup is offered.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// テキストマスター.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TextMasterData : ScriptableObject
{
	[SerializeField]
	public List<TextData> list = new List<TextData>();
}

/// <summary>
/// テキストデータ.
/// </summary>
[Serializable] // serializableをつけないとインスペクタ上で表示されない
public class TextData
{
    public string Key;
    public string Value;
}
