/*
 * Wraps Unity's TouchScreenKeyboard in static state that keeps the edited text in
 * inputKeyBoardStr. Callers seed the text with InitKeyBoard, call OpenKeyBoard, then call
 * UpdateKeyBoard each frame to pull in the typed text. When the keyboard reports done, a cancel
 * restores the text saved at open and sets WasCanceled, and the keyboard reference is then dropped
 * so a new one can open.
 */
#region using宣言
using UnityEngine;
#endregion

#region クラス定義
/// <summary>
/// Input Assist
/// </summary>
class InputAssist : MonoBehaviour
{
    // -----------------------------
    #region -- メンバー宣言
    // -----------------------------

    /// <summary>input box に表示されるテキストの基底</summary>
    static public string inputKeyBoardStr = string.Empty;
    /// <summary>input box に表示されるテキストの元</summary>
    static public string inputOldKeyBoardStr;
    /// <summary>Active 前の Keybosrd</summary>
    static private TouchScreenKeyboard keyboard;

    #endregion


    // -----------------------------
    #region -- public プロパティ
    // -----------------------------

    /// <summary>Prop. キャンセルされたか？</summary>
    public static bool WasCanceled { get { return m_isCanceled; } }
    /// <summary>キャンセルされたか？</summary>
    static private bool m_isCanceled = false;

    #endregion


    // -----------------------------
    #region -- public メソッド
    // -----------------------------

    /// <summary>Initialize KeyBoard</summary>
    public static void InitKeyBoard(string str)
    {
        inputKeyBoardStr = str;
    }
    /// <summary>KeyBoard 内のテキストを取得</summary>
    /// <returns>string</returns>
    public static string GetKeyBoardText()
    {
        return inputKeyBoardStr;
    }

    static public void OpenKeyBoard(bool multiline = false, string textPlaceholder = "")
    {
        // The cancel flag is cleared on every call, even when an active keyboard makes this call
        // return early.
        m_isCanceled = false;
        if (keyboard != null && keyboard.active) return;

        // Snapshot used to restore the text if the user cancels.
        inputOldKeyBoardStr = inputKeyBoardStr;
        // Arguments enable autocorrection, set multiline as requested, and turn off secure and
        // alert modes.
        keyboard = TouchScreenKeyboard.Open(inputKeyBoardStr, TouchScreenKeyboardType.Default, true, multiline, false, false, textPlaceholder);
    }

    static public bool IsKeyBoardActive()
    {
        if (keyboard != null && keyboard.active) return true;

        return false;
    }

    static public string UpdateKeyBoard()
    {
        if (IsKeyBoardActive())
        {
            inputKeyBoardStr = keyboard.text;
        }

        // Checked even after the keyboard is no longer active, so a finished keyboard is handled
        // on the next update after it closes.
        if (keyboard != null && keyboard.done)
        {
            if (keyboard.wasCanceled)
            {
                LogHelper.Log("keyboard.wasCanceled");
                inputKeyBoardStr = inputOldKeyBoardStr;
                m_isCanceled = true;
            }
            keyboard = null;
        }

        return inputKeyBoardStr;
    }

    static public void Close()
    {
        // The reference is kept here; UpdateKeyBoard drops it once the keyboard reports done.
        if (IsKeyBoardActive())
            keyboard.active = false;
    }

    #endregion
}
#endregion
