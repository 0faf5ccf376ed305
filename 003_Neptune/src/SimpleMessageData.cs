using UnityEngine;
using System;

/// <summary>
/// シンプルメッセージ情報
/// </summary>
[System.Serializable]
public class SimpleMessageData : response_BASE
{
	/// <summary>
	/// シンプルメッセージID
	/// </summary>
	public int SimpleMessageId;
	/// <summary>
	/// シンプルメッセージKey
	/// </summary>
	public string MessageKey;
	/// <summary>
	/// シンプルメッセージタイトル
	/// </summary>
	public string MessageTitle;
	/// <summary>
	/// シンプルメッセージ
	/// </summary>
	public string Message;
}
