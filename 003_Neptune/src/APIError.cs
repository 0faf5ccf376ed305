/*
 * Holds an error's kind with its title, message and code as plain fields; ERROR_TYPE values are
 * what error dialogs hand back to callers.
 */
using UnityEngine;

public class APIError
{
    public enum ERROR_TYPE
    {
        NONE,
        /// <summary>通常</summary>
        NORMAL,
        /// <summary>通信エラー</summary>
        FATAL,
        /// <summary>タイムアウト</summary>
        TIMEOUT,
        /// <summary>リトライエラー</summary>
        RETRY_ERROR,
        /// <summary>イベント終了エラー</summary>
        EVENT_END,
    };

    public ERROR_TYPE type = ERROR_TYPE.NONE;
    public string errorTitle;
    public string errorMessage;
    public string errorCode;
}
