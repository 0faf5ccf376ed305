/*
 * Holds a talk's messages and commands as two lists; both stay null until assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// トークマスター.
/// </summary>
[Serializable]	// serializableをつけないとインスペクタ上で表示されない
public class TalkMasterData : ScriptableObject
{
    public List<TalkMessageData> messageList = null;	// メッセージリスト
	public List<TalkCommandData> commandList = null;	// コマンドリスト
}
