using UnityEngine;
using System;

/// <summary>
/// システムエラー画面表示文テーブルMaster.
/// </summary>
[Serializable]
public class ErrorDialogMessageData : response_BASE
{
    /// <summary>
    /// システムエラー画面ID
    /// </summary>
    public int ErrorDialogMessageId;

    /// <summary>
    /// エラーコード
    /// </summary>
    public string ErrorCode;

    /// <summary>
    /// システム メッセージ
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

    /// <summary>
    /// ボタン押下アクション種別
    /// </summary>
    public int ActionType;
}

// Unityから参照できるようにScriptableObjectを継承
[Serializable]
public class ErrorDialogMessageMasterData : UnityEngine.ScriptableObject
{
    /// <summary>
    /// データリスト.
    /// </summary>
    [SerializeField]
    public System.Collections.Generic.List<ErrorDialogMessageData> list = new System.Collections.Generic.List<ErrorDialogMessageData>();
}
