using UnityEngine;
using System;

/// <summary>
/// システムダイアログ表示文テーブルMaster.
/// </summary>
[Serializable]
public class DialogMessageDataBase : response_BASE
{
    /// <summary>
    /// ダイアログメッセージキー
    /// </summary>
    public string MessageKey;

    /// <summary>
    /// ダイアログ　タイトルメッセージ
    /// </summary>
    public string MessageTitle;

    /// <summary>
    /// ダイアログメッセージ
    /// </summary>
    public string Message;

    /// <summary>
    /// キャンセルボタンラベル
    /// </summary>
    public string CancelButton;

    /// <summary>
    /// とじるボタンラベル
    /// </summary>
    public string OkButton;
}
