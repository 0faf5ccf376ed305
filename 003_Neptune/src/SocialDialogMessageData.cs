/*
 * Adds a social dialog message ID to the fields inherited from DialogMessageDataBase.
 */
using UnityEngine;
using System;

/// <summary>
/// ソーシャル/ダイアログメッセージ情報
/// </summary>
[System.Serializable]
public class SocialDialogMessageData : DialogMessageDataBase
{
	public int SocialDialogMessageId;
}
