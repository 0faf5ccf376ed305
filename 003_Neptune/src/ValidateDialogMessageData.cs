using System;

/// <summary>
/// バリデートメッセージ.
/// </summary>
[Serializable]
public class ValidateDialogMessageData : DialogMessageDataBase
{
    /// <summary>
    /// The shared message fields come from DialogMessageDataBase; only the id is added here.
    /// </summary>
    public int ValidateDialogMessageId; // バリデートメッセージID
}
