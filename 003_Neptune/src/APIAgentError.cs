/*
 * Turns failed API calls into error dialogs and reports the player's choice back through an
 * APIErrorDialogCallback. Each public ShowError method first lets requests flagged isAlwaysSuccess
 * pass with ERROR_TYPE.NONE; otherwise it calls the private ShowError with its own title, body,
 * button labels and error code. ShowError picks a network or server dialog kind from the isTimeOut
 * flag and the retry count kept by CommunicationErrorManager. It shows one dialog at a time and
 * queues later errors behind it. The button value is mapped through dicErrorResult and the retry
 * and timeout flags into the type given to the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class APIAgentError : MonoBehaviour
{
    #region DefineEnum
    /// <summary>
    /// Retry count from which a timeout shows the second-stage network error: counts 0 and 1 use
    /// NETWORK_ERROR_1ST, and 2 or more use NETWORK_ERROR_2ND.
    /// </summary>
    public const int RetryMaxCount = 2;

    public enum eErrorDialogReturnType
    {
        Default = 0,
        RetryOnly,   // リトライのみ
        Back,        // 戻る
        Title,       // タイトルへ戻る
    }
    #endregion

    #region エラー表示デリゲート

    /// <summary>
    /// Receives the resolved error type together with the original request and both callbacks, so
    /// the caller can retry or give up.
    /// </summary>
    public delegate void APIErrorDialogCallback<T>(APIError.ERROR_TYPE type, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB);

    #endregion

    #region 変数

    /// <summary>表示中のエラーダイアログ数</summary>
    private int errorDialogNum;
    /// <summary>エラーダイアログの戻り値</summary>
    private Dictionary<int, APIError.ERROR_TYPE> dicErrorResult;
    /// <summary> タイムアウトフラグ </summary>
    private bool isTimeOut = false;
    /// <summary> 戻るフラグ </summary>
    private bool backOnScreen = false;
    /// <summary> エラーリトライが可能か </summary>
    private bool isErrorRetry = true;
    /// <summary> エラーのタイプ </summary>
    private APIError.ERROR_TYPE error_type = APIError.ERROR_TYPE.NONE;
    /// <summary> エラーメッセージ </summary>
    public string errorMsg = null;

    // ダミーエラー
    [SerializeField]
    private bool isDummyFatal = false;
    [SerializeField]
    private bool isDummyPrecheckError = false;
    [SerializeField]
    private bool isDummyRequestError = false;
    [SerializeField]
    private bool isDummyResponseError = false;
    [SerializeField]
    private bool isDummyBlockedUser = false;
    [SerializeField]
    private bool isDummyMaintenance = false;

    /// <summary>小さなリトライエラーメッセージ</summary>
    public static string BASE_ERROR_MESSAGE = ("通信に失敗しました\n\n電波の良い場所に移動して\n再度お試しください");

    #endregion

    #region プロパティ

    /// <summary>返り値がリトライだった場合のリトライ回数</summary>
    public int RetryCount
    {
        // Reads the error count kept by CommunicationErrorManager; ShowError compares it with
        // RetryMaxCount.
        get { return CommunicationErrorManager.Instance.errorCount; }
    }

    /// <summary>エラー時に表示されるダイアログのタイプ </summary>
    public eErrorDialogReturnType ReturnType
    {
        get
        {
            return m_ReturnType;
        }
        set
        {
            m_ReturnType = value;
        }
    }

    /// <summary>エラー時に表示されるダイアログのタイプ </summary>
    private eErrorDialogReturnType m_ReturnType;

    public bool IsDummyPrecheckError
    {
        get
        {
            return false;
        }

        set
        {
            isDummyPrecheckError = value;
        }
    }

    public bool IsDummyRequestError
    {
        get
        {
            return false;
        }

        set
        {
            isDummyRequestError = value;
        }
    }

    public bool IsDummyResponseError
    {
        get
        {
            return false;
        }

        set
        {
            isDummyResponseError = value;
        }
    }

    public bool IsDummyBlockedUser
    {
        get
        {
            return false;
        }

        set
        {
            isDummyBlockedUser = value;
        }
    }

    public bool IsDummyMaintenance
    {
        get
        {
            return false;
        }

        set
        {
            isDummyMaintenance = value;
        }
    }

    #endregion

    #region コンストラクタ

    public APIAgentError()
    {
        // Maps the button value passed to dialog callbacks onto a type: 1 gives NORMAL and 5 gives
        // FATAL. Any other value leads to no callback at all.
        this.dicErrorResult = new Dictionary<int, APIError.ERROR_TYPE>()
        {
            {1, APIError.ERROR_TYPE.NORMAL},
            {5, APIError.ERROR_TYPE.FATAL},
        };
    }

    #endregion

    #region メソッド

    /// <summary>サーバーのエラー判定確認用 </summary>
    private void ShowError<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB, UIDialog.CommandType type, string title, string body, string errorCode, string ok = null, string cancel = null, APIRequestResult reqresult = null) where T : APIResponseBase
    {
        // Forces the loading-connection dialog hidden before anything else is shown.
        this.ErrorCommonProc();

        this.isErrorRetry = true;
        // Clearing the flag for E-SH04 matters only in the timeout branch, since the server branch
        // below clears it anyway.
        if (errorCode != null && errorCode.CompareTo("E-SH04") == 0)
        {
            // APPLに上がってきたにも関わらず、認証失敗 -> リトライされると多重起動などが怖い
            this.isErrorRetry = false;
        }

        this.backOnScreen = false;
        var error_type = CommunicationErrorManager.APIERROR_TYPE.SEVER_ERROR;
        // isTimeOut is set only by the timeout and network-error methods just before they call
        // here. It stays true until a value-1 answer uses it up.
        if (this.isTimeOut)
        {
            if (RetryCount >= RetryMaxCount)
            {//2回目以降
                error_type = CommunicationErrorManager.APIERROR_TYPE.NETWORK_ERROR_2ND;
            }
            else
            {//1回目
                error_type = CommunicationErrorManager.APIERROR_TYPE.NETWORK_ERROR_1ST;
            }
        }
        else
        {
            //サーバーが動いている状態なので戻るのみにする
            error_type = CommunicationErrorManager.APIERROR_TYPE.SEVER_ERROR;
            this.isErrorRetry = false;
            this.backOnScreen = true;
        }

        // While a dialog is up, this error is registered with APIErrorAdd instead. Its handler
        // resets the counter and either clears the screen or maps the value like the main dialog,
        // but it does not force a move to the top.
        if (this.errorDialogNum > 0)
        {//エラーダイアログが存在していたらまった後にくる連続アクセスのエラーはダイアログを出さずにそのまま戻す

            CommunicationErrorManager.Instance.APIErrorAdd((value) =>
            {
                this.errorDialogNum = 0;
                if (backOnScreen)
                {
                    RsGUIManager.RemoveDialogAllLastCall(true);
                    UIDialogLoadingConnect.HideDialog(true);
                }
                else if (dicErrorResult.ContainsKey(value))
                {
                    var error_type2 = dicErrorResult[value];
                    // The same button as on the main dialog: 1 retries.
                    if (this.isTimeOut && value == 1)
                    {
                        error_type2 = APIError.ERROR_TYPE.TIMEOUT;
                        this.isTimeOut = false;
                    }
                    else if (this.isErrorRetry && value == 1)
                    {
                        error_type2 = APIError.ERROR_TYPE.RETRY_ERROR;
                        this.isErrorRetry = false;
                    }
                    callback(error_type2, request, successCB, errorCB);
                }
            });
            return;
        }

        // Counts the dialog now on screen; both result handlers set it back to 0.
        this.errorDialogNum++;

        // A null or empty body becomes string.Empty, so the error code can still be appended.
        if (body != null && body != string.Empty)
        {
            body = Misc.AdjustReturnKeyWord(body);
        }
        else
        {
            body = string.Empty;
        }

        body = ConvertBodyByErrorCode(body, errorCode, reqresult);

        // error_type chooses the network or server dialog kind, and isErrorRetry is passed on as
        // computed above.
        CommunicationErrorManager.Instance.APIError(type, title, body, (value) =>
        {
            this.errorDialogNum = 0;
            // Server errors end here: all dialogs and the loading indicator are removed, the
            // screen is forced to the top, and the callback is not called.
            if (this.backOnScreen)
            {
                RsGUIManager.RemoveDialogAllLastCall(true);
                UIDialogLoadingConnect.HideDialog(true);
                UISupporter.ForceMoveTop();
            }
            else if (dicErrorResult.ContainsKey(value))
            {
                var type2 = dicErrorResult[value];
                // When the error_type field holds EVENT_END, that type is passed on unchanged and
                // the field goes back to NONE. The local error_type declared above is a separate
                // variable.
                if (this.error_type == APIError.ERROR_TYPE.EVENT_END)
                {
                    callback(this.error_type, request, successCB, errorCB);
                    this.error_type = APIError.ERROR_TYPE.NONE;
                }
                else
                {
                    // Value 1 becomes TIMEOUT if a timeout is pending, else RETRY_ERROR if retry
                    // is allowed, else it stays NORMAL; each flag is cleared once used. Value 5
                    // passes FATAL.
                    if (this.isTimeOut && value == 1)
                    {
                        type2 = APIError.ERROR_TYPE.TIMEOUT;
                        this.isTimeOut = false;
                    }
                    else if (this.isErrorRetry && value == 1)
                    {
                        type2 = APIError.ERROR_TYPE.RETRY_ERROR;
                        this.isErrorRetry = false;
                    }
                    callback(type2, request, successCB, errorCB);
                }
            }
        }, error_type, isErrorRetry);
    }

    private static string ConvertBodyByErrorCode(string body, string errorCode, APIRequestResult reqresult)
    {
        // A non-empty code is appended under the body; for example, body "X" with code "E-CL300"
        // gives "X\n\nエラーコード：E-CL300".
        if (!RsUtil.IsNullOrEmpty(errorCode) && !RsUtil.IsNullOrEmpty(errorCode))
        {
            body = body + "\n\nエラーコード：" + errorCode;
        }

        // バージョンダウン
        if (!RsUtil.IsNullOrEmpty(errorCode) && errorCode.CompareTo("E-AL06") == 0)
        {
            UIScreenUpdateWarn.ShowScreen();
            return string.Empty;
        }

        return body;
    }

    /// <summary>リクエスト時に受け取ったブックを確認して問題が無ければバイパスする</summary>
    bool IsValidateAlwaysSuccess<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB)
    {
        // A request marked isAlwaysSuccess is reported as NONE straight away, and returning true
        // tells the caller to show nothing.
        if (request.Request.isAlwaysSuccess)
        {
            callback(APIError.ERROR_TYPE.NONE, request, successCB, errorCB);
            return true;
        }
        else
        {
            return false;
        }
    }

    //--- 汎用ダイアログ
    /// <summary>リトライ可 ダミーエラー表示</summary>
    public void ShowErrorDummy<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.YesNo, "ダミーエラー", "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい", "E-DE99", "リトライ", "戻る");
    }


    /// <summary>リトライ可 サーバーからのエラー表示</summary>
    public void ShowErrorFromServer<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB, string title, string body, string errorCode, APIRequestResult reqresult) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.YesNo, title, body, errorCode, "リトライ", "戻る", reqresult);
    }

    /// <summary>戻るのみ クライアント内でエラー発生 通常発生しないエラー</summary>
    private void ShowErrorDisableHttp<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB, string errorCode) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.OK, " システムエラー", "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい", errorCode);
    }

    /// <summary>戻るのみ クライアント内でエラー発生 通常発生しないエラー</summary>
    public void ShowErrorApplication<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.OK, "システムエラー", "予期せぬエラーが発生しました\nアプリを再起動しても解決しない場合は\nエラーコードを記載の上お問い合わせ下さい", "E-AL-1");
    }

    /// <summary>未定義のエラー</summary>
    public void ShowErrorApplicationUndef<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        // Reuses ShowErrorDisableHttp with code E-UNDEF; that method repeats the isAlwaysSuccess
        // check.
        ShowErrorDisableHttp(callback, request, successCB, errorCB, "E-UNDEF");
    }

    /// <summary>リトライ可 タイムアウト時のエラー表示 ユーザー入力必須</summary>
    public void ShowErrorNetWorkTimeOut<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        // Setting isTimeOut before ShowError sends this error to the network dialog kinds, with
        // retry allowed.
        this.isTimeOut = true;
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.YesNo, "通信エラー", BASE_ERROR_MESSAGE, string.Empty, ("リトライ"), ("ホーム"));
    }

    /// <summary>リトライ可 ネットワーク状態が悪い場合のエラー メッセージが決まっている</summary>
    public void ShowErrorNetWorkError<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        this.isTimeOut = true;
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.YesNo, "通信エラー", "電波の良い場所に移動して\n再度お試しください", string.Empty, ("リトライ"), ("戻る"));
    }

    /// <summary>戻るのみ 接続に認証失敗</summary>
    public void ShowErrorNetWorkAuthentication<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        // isTimeOut is not set here, so unless a timeout is still pending this takes the server
        // branch: retry is turned off and the screen returns to the top.
        string errorBody = "サーバーの認証に失敗しました。\n申し訳ございませんが、エラーコードを\n記載の上お問い合わせください";
        // リトライで再接続できるため、リトライ追加
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.OK, "認証エラー", errorBody, ("E-CL110"), ("リトライ"));
    }

    /// <summary>リトライ可 緊急メンテナンス</summary>
    public void ShowErrorEmergencyMaintenance<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB) where T : APIResponseBase
    {
        if (IsValidateAlwaysSuccess(callback, request, successCB, errorCB))
        {
            return;
        }
        string body = "ただいま緊急メンテナンス中です\n大変申し訳ございませんが、\nしばらくしてから再度アクセスしてください";
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.YesNo, "緊急メンテナンス", body, "E-CL300", "リトライ", "アプリを終了");
    }

    /// <summary> バージョンダウンエラー</summary>
    public void ShowErrorMApplicationVersionErr(string message, Dictionary<string, object> update_dict)
    {
        // Hides the loading dialog, then shows the update warning screen, as
        // ConvertBodyByErrorCode does for E-AL06.
        ErrorCommonProc();
        UIScreenUpdateWarn.ShowScreen();
    }

    /// <summary>
    /// データ改ざんエラー
    /// </summary>
    public void ShowErrorDataTranslated(string message)
    {
        ErrorCommonProc();
        // A one-button alert whose button is labelled to end the app; the message is shown as
        // given.
        var alert = UIAlertMsg.ShowDialog(string.Empty, message, UIAlert.CommandType.OK, (value) =>
        {
        }, false, true);
        alert.SetButtons("アプリ終了", string.Empty);
    }

    /// <summary>不正サポーター検知</summary>
    public void ShowErrorBlockedUser<T>(APIErrorDialogCallback<T> callback, APIAccessRequestData request, APIAccessBase.SuccessCallback<T> successCB, APIAccessBase.ErrorCallback errorCB, APIRequestResult req_result) where T : APIResponseBase
    {
        // Unlike the other entry points, this one does not check isAlwaysSuccess. Both ASCII and
        // full-width vertical bars become line breaks, so "A|B｜C" shows as three lines.
        string message = req_result.GetErrorMessage();
        message = message.Replace("|", "\n");
        message = message.Replace("｜", "\n");
        ShowError(callback, request, successCB, errorCB, UIDialog.CommandType.OK, string.Empty, message, "E-CL101");
    }

    #endregion

    #region コモン処理
    bool BeforeLoginScreenError(string screenName)
    {
        // True only for the logo and top screen names.
        if (screenName == "UIScreenLogo" || screenName == "UIScreenTop")
            return true;
        return false;
    }

    //エラー共通処理
    private void ErrorCommonProc()
    {
        UIDialogLoadingConnect.SetForceHide();
    }
    #endregion

    #region 変数 デバッグ

    /// <summary>デバグ用デリゲート</summary>
    static Action<int> edq = null;

    #endregion
}
