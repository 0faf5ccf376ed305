/*
 * Runs one API request and result exchange as a Unity coroutine and passes the outcome to a
 * success or error callback. SetAccess resets the object, marks it in use, waits while IsWait is
 * set, then starts AccessCoroutine on APIAgent and polls each frame until a completion handler
 * sets isCallback. AccessCoroutine gathers the queued reserved requests plus the current one into
 * the shared m_oRequest and sends them under a timeout that restarts on progress. It then parses
 * the reply into m_oResult and either updates local data and reports success, or opens an error
 * dialog that is given ActionForRetry or ActionForEnd. Those handlers restart AccessCoroutine or
 * finish through ActionForEndSuccess or ActionForEndError, which call Reset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Defines access that are managed with a single request/result-pair
/// </summary>
public class APIAccess : APIAccessBase
{
	/// <summary>
	/// Each option takes its own bit, so options can be OR-ed into m_nOption and tested one at a
	/// time with CheckOption.
	/// </summary>
	public const int OPT_FLAG_FORCE_LOCAL = (1 << 0);	//!< 強制的にローカル通信 (まだ未実装)
	public const int OPT_FLAG_UI_BLOCK = (1 << 1);	//!< 通信待ち中はUIブロック
	public const int OPT_FLAG_CONNECT_DIALOG = (1 << 2);	//!< 通信待ち中の接続インジケータ表示 (通信時間によって表示する)
	public const int OPT_FLAG_REPORT_ERROR = (1 << 3);	//!< 通信がエラーだった場合は無条件に再リトライ
	public const int OPT_FLAG_NO_VERSION_CHECK = (1 << 4);	//!< アプリバージョンチェックをしない

	/// <summary>
	/// With either of these bits set, AccessCoroutine does not go to the network and reports
	/// success with a null response.
	/// </summary>
	public const int OPT_FLAG_CACHE_HIT = (1 << 5);		//!< キャッシュヒットしたのでflag
	public const int OPT_FLAG_SKIP = (1 << 6);			//!< 処理をスキップした flag

	public const int OPT_FLAG_REQUEST_PRODUCTS = (1 << 7);	//!< プロダクトデータをリクエストする

	public const int OPT_FLAG_IGNORE_WARNING = (1 << 8);	//!< ワーニング通信相手を無視する
	public const int OPT_FLAG_IGNORE_ERROR = (1 << 9);	//!< エラー通信相手を無視する

	public const int OPT_FLAG_10 = (1 << 10);
	public const int OPT_FLAG_11 = (1 << 11);
	public const int OPT_FLAG_12 = (1 << 12);
	public const int OPT_FLAG_13 = (1 << 13);
	public const int OPT_FLAG_14 = (1 << 14);
	public const int OPT_FLAG_15 = (1 << 15);	// ここを使用すると、SWITCH側で既に使用されている!!!!!!!!!!!!!!!!!!!!!!


	/// <summary>
	/// Reused by every attempt of an access: requests are added to it, it sends them, and it is
	/// disposed and reset after each attempt so a retry can refill it.
	/// </summary>
	private APIRequest			m_oRequest;			//!< request object
	private APIRequestResult	m_oResult;			//!< result object
	private string				m_activityId;
	private int					m_nOption;			//!< option flag
	private bool				m_bIsRequestProducts;	//!< プロダクトを取りに行っている場合は true
	private bool				m_bIsRetryForError;	//!< error時のリトライを有効にする

	APIAccessParameter m_oParam;
	APIAccessRequestData m_oRequestData;

	float m_fTakeTimeForAccess;	//リクエストからレスポンスまでの時間の測定結果
	/// <summary>
	/// Set by ActionForEndCallbackCommon; SetAccess waits on it to know that the access has
	/// finished.
	/// </summary>
	bool isCallback = false;
	/// <summary>
	/// Stays true from SetAccess until a success or error wrapper runs, so IsValid reports the slot
	/// as busy even when request and result are empty.
	/// </summary>
	bool m_isUse;
	/// <summary>
	/// Identifies this slot in the logs and is passed on to response parsing and the database
	/// update.
	/// </summary>
	int m_index = 0;
	public int Index{get{ return m_index; }}
	/// <summary>
	/// Counts timeout retries within one access; after three, a timeout ends the access instead of
	/// retrying.
	/// </summary>
	int m_retry_count=0;
	bool m_wait=false;
	public bool IsWait{get{return m_wait;}set{m_wait=value;}}
	/// <summary>
	/// Taken from APIAgent when SetAccess starts and sent with every attempt of this access.
	/// </summary>
	int m_nApiSequenceId;

	/// <summary>
	/// The send timeout is compared against this watch's elapsed milliseconds, so stopping it
	/// through Pause also stops the timeout from advancing.
	/// </summary>
	System.Diagnostics.Stopwatch		m_stopwatch;			//!< タイムアウトの判定等を行う為のStopWatch

	/// <summary>
	/// Default Constructor
	/// </summary>
	public APIAccess (int index)
	{
		// The request, result and stopwatch must exist before Reset runs, because Reset calls
		// their own Reset methods.
		m_index = index;
		m_oRequest = new APIRequest ();
		m_oResult 	= new APIRequestResult ();
		m_isUse = false;
		m_stopwatch = new System.Diagnostics.Stopwatch ();
		Reset ();
	}

	/// <summary>
	/// Resets valid infomation.
	/// </summary>
	public override void Reset ()
	{
		// m_isUse, m_index, m_retry_count, isCallback and m_wait are left as they are, so Reset
		// clears per-access data but not the slot's busy and wait state.
		base.Reset ();

		m_oRequest.Reset ();
		m_oResult.Reset ();
		m_activityId	= string.Empty;
		m_nOption		= 0;
		m_bIsRequestProducts = false;
		m_bIsRetryForError = false;
		m_oParam = null;
		m_fTakeTimeForAccess = 0;
		m_oRequestData = null;
		m_stopwatch.Reset ();
	}

	public void Pause(bool pause)
	{
		// While paused, the wait loop in AccessCoroutine sees no time pass, so a pause cannot
		// cause a timeout.
		if (m_stopwatch != null) {
			if (pause) {
				m_stopwatch.Stop ();
			} else {
				m_stopwatch.Start ();
			}
		}
	}

	/// <summary>
	/// Determines whether this instance is valid.
	/// </summary>
	/// <returns><c>true</c> if this instance is valid; otherwise, <c>false</c>.</returns>
	public override bool IsValid ()
	{
		return m_oRequest.IsValid () || m_oResult.IsValid () || m_isUse;
	}

	//
	// API通信中にUIをブロックするかどうか
	//
	public override bool IsBlockUI()
	{
		// The request is valid only while something is queued or in flight, so the UI is blocked
		// only during an access that has the option set.
		if( m_oRequest.IsValid () && CheckOption ( OPT_FLAG_UI_BLOCK ) ) {	//通信中かどうか
			return true;
		}

		return false;
	}
	/// <summary>
	/// Uses the given JSON text as the response without sending anything: the text is stored in the
	/// result, the database update runs with index 0, and success is reported with a null response;
	/// text that does not parse to a JSON object stores null.
	/// </summary>
	public IEnumerator AccessFake<T> (APIAccessRequestData request, string responseText, SuccessCallback<T> successCB) where T : APIResponseBase
	{
		Reset ();
		m_oResult.SetSuccessForLocal();
		
		m_oRequestData = request;
		
		MiniMessagePack.MiniMessagePacker pac = new MiniMessagePack.MiniMessagePacker();
		
		Dictionary<string,object> msgData = MiniJSON.Json.Deserialize(responseText) as Dictionary<string,object>;;
		
		m_oResult.SetDataMsg (msgData);
	
		//通信結果のデータに対して、データベースの更新を行う
		IEnumerator coroutine;
		coroutine = APIAccessServer.UpdateResultAsync( m_oRequestData, m_oResult, 0 );
		yield return RsUtil.StartCoroutineSafe (APIAgent.Instance, coroutine);
		
		ActionForEndSuccess<T>((T)null, successCB);
		yield break;
	}
	/// <summary>
	/// Sets the access for normal access.
	/// </summary>
	/// <param name="request">Request.</param>
	public IEnumerator SetAccess<T> (APIAccessRequestData request, SuccessCallback<T> successCB, ErrorCallback errorCB, bool isRetry = false, int startId = 0, bool isIgnoreMonitor = false) where T: APIResponseBase
	{
		Reset ();
		m_isUse = true;
		isCallback = false;
		// Stores whether a failed access may retry on its own; ActionForEnd reads this flag.
		m_bIsRetryForError = isRetry;
		m_retry_count = 0;
		m_nApiSequenceId = APIAgent.Instance.SequenceId;

		// Another party holds IsWait to keep this slot from starting; the coroutine yields one
		// frame at a time until it is released.
		while(IsWait == true)
		{
			yield return null;
		}

		Debug.Log("<color=red> APIAccess start index "+m_index+"</color>");
		// These wrappers clear m_isUse, call the caller's callback when it is not null and then
		// tell APIAgent the access is done; they run inside ActionForEndSuccess or
		// ActionForEndError after isCallback has been set.
		RsUtil.StartCoroutineSafe (APIAgent.Instance, AccessCoroutine<T> (request, 
			(T x)=>{
				m_isUse = false;
				if (successCB != null) {
					successCB(x);
				}
				Debug.Log("<color=red> APIAccess success index "+m_index+"</color>"); 
				APIAgent.Instance.FinishAccess();
			}, 
			(APIError x)=>{
				m_isUse = false;
				if (errorCB != null) {
					errorCB(x);
				}
				Debug.Log("<color=red> APIAccess error index "+m_index+"</color>"); 
				APIAgent.Instance.FinishAccess();
			},
			isIgnoreMonitor));
		// Retries and dialog choices can start new AccessCoroutine runs, so the loop waits for the
		// final completion and not for this first coroutine.
		while(isCallback == false)
		{
			yield return null;
		}
		Debug.Log("<color=red> APIAccess end index "+m_index+"</color>");
	}
	/// <summary>
	/// Access to the request.
	/// </summary>
	/// <returns>The request.</returns>
	public IEnumerator AccessCoroutine<T>(APIAccessRequestData request, SuccessCallback<T> successCB, ErrorCallback errorCB, bool isIgnoreMonitor = false) where T : APIResponseBase
	{
		Debug.Log("<color=red> APIAccess AccessCoroutine index "+m_index+"</color>"); 
		m_isUse = true;
		m_oRequestData = request;
		SetOption (request.main.request);

		if (!CheckOption (OPT_FLAG_CACHE_HIT) && !CheckOption (OPT_FLAG_SKIP)) {
			// Reserved requests are taken off APIAgent and packed into the same send ahead of this
			// one; each one raises RequestCount and so lengthens the timeout.
			for(APIAccessReserve reserve = APIAgent.Instance.PopAccessReserve();reserve!=null;reserve=APIAgent.Instance.PopAccessReserve()){
				APIAccessServer.SetAccessRequest (m_oRequest, reserve.RequestData);
			}
			APIAccessServer.SetAccessRequest (m_oRequest, m_oRequestData);
		} else {
			m_oRequest.SetSuccessForLocal();
		}

		if (APIAgent.InstanceError.IsDummyPrecheckError) {
			m_oResult.SetErrorForPrecheck ();
			if (APIAgent.InstanceError.IsDummyPrecheckError) {
				APIAgent.InstanceError.ShowErrorDummy<T>( ActionForEnd<T>, request, successCB, errorCB );
			} else {
				
			ActionForEndSuccess<T>((T)null, successCB);				
			}
			yield break;
		}

		// The local-only path marks both request and result as successful, so the code after this
		// branch does nothing more.
		if( CheckOption( OPT_FLAG_CACHE_HIT ) || CheckOption( OPT_FLAG_SKIP ) ) {
			m_oResult.SetSuccessForLocal();
			SetCallbackForSuccess ();
			ActionForEndSuccess<T>((T)null, successCB);
		} else {
			// 通信
			m_oResult.SetSuccessForLocal();
			if (m_oResult.IsAnyError() == false) {
				// 通信准备
				if(isIgnoreMonitor==false){
					RsSingleton<UISupporter>.Instance.StartMonitoringConnect ();
				}
				Debug.Log("<color=red> APIAccess Request index "+m_index+"</color>"); 
				// 通信数据测量开始
				m_fTakeTimeForAccess	= Time.time;
				m_stopwatch.Reset();

				

				NetworkReachability condition = Application.internetReachability;
							
				// For example, if the first-attempt base were 10 s and the per-request addition 2
				// s, three packed requests give 16 s, and 32 s over a carrier data network; the
				// later-attempt base replaces the first one once APIAgent's retry count is above
				// zero.
				float timeOutTime = UITime.timeoutApiConnectFirst;
				if(APIAgent.InstanceError.RetryCount>0)
				{
					timeOutTime = UITime.timeoutApiConnectLaterSecond;
				}
				timeOutTime = timeOutTime+UITime.timeoutApiConnectAdd*m_oRequest.RequestCount;
				if(condition==NetworkReachability.ReachableViaCarrierDataNetwork)
				{
					timeOutTime *= 2;
				}

				float progress = 0.0f;
				//通信処理
				WWW www = null;
				
				www = m_oRequest.CheckThenStartRequest( CheckOption( OPT_FLAG_NO_VERSION_CHECK ),m_nApiSequenceId);

				long timeout = (long)(timeOutTime*1000.0f);//タイムアウトの秒数をmsecに変換
				
				m_stopwatch.Start ();
				
				long tm = 0;
				// Because && binds tighter than ||, the loop waits while the request is valid,
				// unfinished and without error, or for as long as the dummy request error is set.
				while (m_oRequest.IsValid () && www.isDone == false && www.error == null || APIAgent.InstanceError.IsDummyRequestError) {
					tm = m_stopwatch.ElapsedMilliseconds;
					// Any progress moves the deadline to a full timeout past the current elapsed
					// time; with a 16000 ms base, progress seen at 5000 ms moves the deadline to
					// 21000 ms, so only a stall of the full timeout ends the send.
					if(www.progress>progress){
						timeout = (long)(timeOutTime*1000.0f) + tm;
						progress = www.progress;
					}
					if( tm < timeout ) {//指定の時間タイムアウトになっていない場合
						yield return null;//時間経過待ち
					} else {
						m_oRequest.SetTimeOut();
						break;
					}
				}
				m_stopwatch.Stop();

				// Time.time gives the total frame time spent on the send, while the stopwatch only
				// decides the timeout.
				m_fTakeTimeForAccess	= Time.time - m_fTakeTimeForAccess;		//リストエスポトタイムを取得
				



				m_oRequest.FinishRequest ();
				if(m_oRequest.IsSuccess()){
					// Parsing runs as a coroutine on APIAgent, and this access waits for it to
					// finish before reading the result.
					yield return RsUtil.StartCoroutineSafe (APIAgent.Instance, m_oResult.SetData (m_oRequest.GetResponseText (),m_oRequest.GetResponseBytes(), m_index));	//受け取った通信結果 をパース
				}else if( CheckOption( OPT_FLAG_IGNORE_ERROR ) ) {					
					//接続先を無視する。
					m_oResult.SetForNetworkError();
				}else if(m_oRequest.IsTimeOut() == true)
				{
					//タイムアウト
					if(m_retry_count<3)
					{
						// Before the fourth timeout, the dialog is handed ActionForRetry, which
						// resets the request and starts AccessCoroutine again.
						www = null;
						m_retry_count++;
						m_oRequest.Dispose();
						APIAgent.InstanceError.ShowErrorNetWorkTimeOut<T> ( ActionForRetry<T>, request, successCB, errorCB );
						yield break;
					}
					if(isIgnoreMonitor==false){
						RsSingleton<UISupporter>.Instance.FinishMonitoringConnect();
					}
					m_oRequest.Dispose();
					m_oRequest.Reset ();
					// ActionForEnd may still retry if the retry flag or error type allows it, and
					// it sets the retry counter back to zero in that case.
					APIAgent.InstanceError.ShowErrorNetWorkTimeOut<T> ( ActionForEnd<T>, request, successCB, errorCB );
					m_oResult.SetForNetworkError();
					yield break;
				}else{
					try{
						APIAgent.InstanceError.errorMsg = www.error;
					}catch (Exception ex) {
						APIAgent.InstanceError.errorMsg = ex.Message;
					}
					m_oResult.SetForNetworkError();
				}
				Debug.Log("@@@@@@@ OK1 index "+m_index);
				// ヒットテスト再開
				if(isIgnoreMonitor==false){
					RsSingleton<UISupporter>.Instance.FinishMonitoringConnect();
				}

				www = null;
				
				//Disposeする
				m_oRequest.Dispose();
			}
			Debug.Log("@@@@@@@ OK2 index "+m_index);
			//通信の成功状態でクライアント側の状態を変更したりする
			//ここでサーバーから受け取ったデータをメモリに展開していく
			if (m_oRequest.IsSuccess ( )) {
				Debug.Log("@@@@@@@ OK3 index "+m_index);
				T response = default(T);

				if(m_oResult.IsSuccess() && APIAgent.InstanceError.IsDummyResponseError==false){

					//エラーでない場合
					if(m_oResult.ErrorKeyForSimpleMessage != "ERROR_KEY_E-RE12"){
						Debug.Log("@@@@@@@ OK4 index "+m_index);
						//通信結果のデータに対して、データベースの更新を行う
						IEnumerator coroutine = APIAccessServer.UpdateResultAsync( m_oRequestData, m_oResult, m_index );
						yield return RsUtil.StartCoroutineSafe (APIAgent.Instance, coroutine);
						Debug.Log("@@@@@@@ OK4 end index "+m_index);

						//成功していたらコールバックを呼び出す
						response = (T)coroutine.Current;
						response.errorListKey = null;
					}

					// A non-empty error key shows a message first, and either answer completes the
					// access as a success with the key copied onto the response.
					if( m_oResult.ErrorKeyForSimpleMessage != string.Empty ) {
						APIAgent.Instance.HideConnectingIndicator();
						Action _actYes = () => {
							SetCallbackForSuccess ();
							// API レスポンスクラスにエラーキー情報を格納
							if (response != null) {
								response.errorListKey = m_oResult.ErrorKeyForSimpleMessage;
							}
							ActionForEndSuccess<T>(response, successCB);
						};
						// エラーコードに対応するメッセージを表示
						UISupporter.ReqErrorMsg( m_oResult.ErrorKeyForSimpleMessage, _actYes, _actYes, "" );
					} else { 
						if( CheckThenRequestProducts () ) {
							while (m_bIsRequestProducts) {
								yield return null;
							}
						}
						//コールバック
						SetCallbackForSuccess ();
						ActionForEndSuccess<T>(response, successCB);
					}
				}else if( CheckOption( OPT_FLAG_IGNORE_ERROR ) ) {					
					//エラーを無視する。
				}else{				
					// The checks run in order and the first match wins: version update, blocked
					// user, maintenance, application error, translated data, server error, then
					// internal error.
					if( m_oResult.IsApplicationVersionUpdated() ) {
						APIAgent.InstanceError.ShowErrorMApplicationVersionErr ( m_oResult.GetErrorMessage(),m_oResult.m_Update );
						Reset ();
					} else if( m_oResult.IsBlockedUser() ) {	//ブロックされている場合
						APIAgent.InstanceError.ShowErrorBlockedUser<T> ( ActionForEnd<T>, request, successCB, errorCB ,m_oResult);
						Reset ();
					} else if( m_oResult.IsMaintenance() ) {	//メンテナンス中の場合
						APIAgent.Instance.HideConnectingIndicator ();
						// The maintenance dialog is always shown, but errorCB is called only when
						// the dialog reports that it is not the first one.
						if(APIAgent.InstanceError.IsDummyMaintenance == true){

							UIDialogMaintenance dialog = UIDialogMaintenance.ShowDialog (null);
							if(UIDialogMaintenance.IsFirst()==false){
								APIError error = new APIError();
								error.type = APIError.ERROR_TYPE.NORMAL;
								error.errorCode = m_oResult.GetErrorCode();
								error.errorMessage = m_oResult.GetErrorMessage();
								error.errorTitle = m_oResult.GetErrorTitle();
								ActionForEndCallbackCommon();
								errorCB(error);
							}
							
						}else{
							string message = m_oResult.GetErrorMessage();
							UIDialogMaintenance dialog = UIDialogMaintenance.ShowDialog (message);
							if(UIDialogMaintenance.IsFirst()==false){
								APIError error = new APIError();
								error.type = APIError.ERROR_TYPE.NORMAL;
								error.errorCode = m_oResult.GetErrorCode();
								error.errorMessage = m_oResult.GetErrorMessage();
								error.errorTitle = m_oResult.GetErrorTitle();
								ActionForEndCallbackCommon();
								errorCB(error);
							}
						}
						Reset ();
					} else if( m_oResult.IsApplicationError() ) {
						APIAgent.InstanceError.ShowErrorApplication<T> ( ActionForEnd<T>, request, successCB, errorCB);
					}
					else if (m_oResult.IsDataTranslated ()) {
						APIAgent.InstanceError.ShowErrorDataTranslated (m_oResult.GetErrorMessage().Replace("|", "\n"));
					} else if( m_oResult.IsError() ) {	//通信エラーの場合
						// 通信中止 ==> apiAccess を Reset後に return load出来ないエラー
						m_bIsRetryForError = false;
						string title = m_oResult.GetErrorTitle();
						string message= m_oResult.GetErrorMessage();
						string code = m_oResult.GetErrorCode();
						
						// E-AL00 goes to the timeout dialog with retry; E-AL23 calls errorCB at
						// once with EVENT_END and shows no dialog.
						if(code.CompareTo("E-AL00")==0)//タイムアウト
						{
							APIAgent.InstanceError.ShowErrorNetWorkTimeOut<T> ( ActionForRetry<T>, request, successCB, errorCB );
						}else if(code.CompareTo("E-AL23")==0)//eventEND
						{
							APIError error = new APIError();
							error.type = APIError.ERROR_TYPE.EVENT_END;
							error.errorCode = code;
							error.errorMessage = message;
							error.errorTitle = title;
							ActionForEndCallbackCommon();
							errorCB(error);
							Reset ();
						}
						else
						{
							APIAgent.InstanceError.ShowErrorFromServer<T> ( ActionForEnd<T>, request, successCB, errorCB, title, message, code, m_oResult );
						}
					} else {	//内部エラーの場合
						// 通信は行うがアプリはリトライ出来る状態
						m_bIsRetryForError = true;
						string title = m_oResult.GetErrorTitle();
						string message= m_oResult.GetErrorMessage();
						string code = m_oResult.GetErrorCode();
						// Internal errors may retry, except when the code contains E-AL.
						if( string.IsNullOrEmpty(code)==false && code.IndexOf("E-AL") >= 0 ) {
							m_bIsRetryForError = false;
						}
						if( code == APIRequestResult.ERROR_CODE_FROM_UNITY ) {
							//Unity自体のエラーの場合は タイムアウトエラーとして扱う
							APIAgent.InstanceError.ShowErrorNetWorkTimeOut<T> ( ActionForRetry<T>, request, successCB, errorCB );
						} else {
							APIAgent.InstanceError.ShowErrorFromServer<T> ( ActionForEnd<T>, request, successCB, errorCB, title, message, code, m_oResult );
						}
					}
				}
			}else if(m_oResult.IsUndefine()){
				//ここにきたらプログラムミス.FOR DEBUG
				LogHelper.LogError("this activity id is undefined for server!!!" );
				APIAgent.InstanceError.ShowErrorApplicationUndef<T> (ActionForEnd<T>,request, successCB, errorCB);
			}else if (m_oResult.IsNetworkError() || CheckOption( OPT_FLAG_REPORT_ERROR )) {						
				//頻繁に起きるエラー
				m_bIsRetryForError = true;

				//タイムアウトの場合のみダイアログ表示
				if(m_oRequest.IsTimeOut() == true)
				{
					APIAgent.InstanceError.ShowErrorNetWorkTimeOut<T> ( ActionForEnd<T>, request, successCB, errorCB );
				}
				else
				{
					LogHelper.LogWarning( "error : network for general : " + m_oResult.GetState () );
					APIAgent.InstanceError.ShowErrorNetWorkError<T>( ActionForEnd<T>, request, successCB, errorCB );
				}
			} else {				
				// 基本的にここにくると不正な状態
				APIAgent.InstanceError.ShowErrorNetWorkError<T>( ActionForEnd<T>, request, successCB, errorCB );
			}
		}

		// Every path that reaches the end of the coroutine clears the request here; paths that
		// leave early through yield break skip this step.
		m_oRequest.Reset ();	//接続が確立したら、次回のリプレイの為に結果の受け取りだけ可能な状態にしておく。
		yield break;
	}
	
	public void ActionForRetry<T>( APIError.ERROR_TYPE errorType, APIAccessRequestData request, SuccessCallback<T> successCB, ErrorCallback errorCB ) where T : APIResponseBase
	{
		// Requests marked always-success end as success with a null response instead of retrying.
		if (request.Request.isAlwaysSuccess) {
			ActionForEndSuccess<T>( (T)null, successCB);
			return;
		}
		UIDialogLoadingConnect.SetForceHide ();
		if( errorType == APIError.ERROR_TYPE.FATAL ) {
			UISupporter.ForceMoveTop();
			return;
		}

		// The retry counter is kept, so repeated timeouts through this path still stop after
		// three.
		m_oRequest.Reset ();//リトライの為再度使えるようにしておく。

		APIAgent.Instance.ShowConnectingIndicator (0f);
		RsUtil.StartCoroutineSafe (APIAgent.Instance, AccessCoroutine<T>(request, successCB, errorCB));
	}

	void ActionForEnd<T>( APIError.ERROR_TYPE errorType, APIAccessRequestData request, SuccessCallback<T> successCB, ErrorCallback errorCB ) where T : APIResponseBase
	{
		// Checked in order: always-success, FATAL goes to the top screen, EVENT_END is handed to
		// the event-end handling, and only then is a retry considered.
		if (request.Request.isAlwaysSuccess) {
			ActionForEndSuccess<T>( (T)null, successCB);
			return;
		}
		if( errorType == APIError.ERROR_TYPE.FATAL ) {
			UISupporter.ForceMoveTop();
			return;
		}

		if( errorType == APIError.ERROR_TYPE.EVENT_END ) {
			UISupporter.ForceEventEndCallbackOrMoveTop();
			return;
		}
		if (request.Request.isForceRetry) {
			m_bIsRetryForError = true;
		}

		if( m_oResult.IsAnyError()){
		// A retry happens only when the result has an error and the retry flag is set or the type
		// is TIMEOUT or RETRY_ERROR; all other cases report the error and Reset.
		if( m_bIsRetryForError || errorType == APIError.ERROR_TYPE.TIMEOUT || errorType == APIError.ERROR_TYPE.RETRY_ERROR ) {				
			UIDialogLoadingConnect.SetForceHide ();
			m_retry_count = 0;

			APIAgent.Instance.ShowConnectingIndicator (0f);					
			RsUtil.StartCoroutineSafe (APIAgent.Instance,AccessCoroutine<T>(request, successCB, errorCB));									
			return;
		}
		}

		ActionForEndCallbackCommon();
		ActionForEndError(errorType, errorCB);
		Reset();
		return;
	}

	void ActionForEndSuccess<T>(T response, SuccessCallback<T> successCB) where T : APIResponseBase
	{
		// Reset runs after the callback, so the callback can still read this access's result.
		ActionForEndCallbackCommon();
		successCB(response);
		Reset();
	}
	
	void ActionForEndError(APIError.ERROR_TYPE errType, ErrorCallback errorCB)
	{
		ActionForEndCallbackCommon();
		// The error sent to the caller is built from the current result's code, message and title,
		// with the given type.
		APIError error = new APIError();
		error.type = errType;
		error.errorCode = m_oResult.GetErrorCode();
		error.errorMessage = m_oResult.GetErrorMessage();
		error.errorTitle = m_oResult.GetErrorTitle();
		errorCB(error);
		Reset();
	}

	/// <summary>
	/// 送信 や エラー、正常終了の後処理。
	/// </summary>
	void ActionForEndCallbackCommon()
	{
		//通信エラーのカウントも０に戻す
		RsSingleton<CommunicationErrorManager>.Instance.ResetErrorCount();

		//connecting indicator を非表示
		APIAgent.Instance.HideConnectingIndicator ();
		// Setting this releases the wait loop in SetAccess.
		isCallback = true;
	}

	void ShowErrorDialog( string strTitle, string strMess, string errorCode )
	{
	}
	public bool CheckOption(int checkFlag)
	{
		// True when any bit of checkFlag is set, so a mask made of several flags matches if any
		// one of them is present.
		return (m_nOption & checkFlag) != 0;
	}

	private void SetOption( APIRequestBase request )
	{
		// Replaces any earlier bits with the same fixed set; the request argument is not used.
		m_nOption = APIAccess.OPT_FLAG_UI_BLOCK | APIAccess.OPT_FLAG_CONNECT_DIALOG | APIAccess.OPT_FLAG_REPORT_ERROR;
	}

	private bool CheckThenRequestProducts()
	{
		return false;
	}
}
/*!
	APIAccessのコールバック用引数
*/
public class APIAccessCallbackArgument : UnityEngine.Object
{
	/// <summary>
	/// Bundles an id, a result reference and an error type; the constructor only stores the values
	/// it is given.
	/// </summary>
	public int						m_nId;
	public APIRequestResult			m_oResult;			//!< 通信結果キャッシュクラス
	public APIError.ERROR_TYPE			m_errType;			//! エラーの場合のエラータイプ
	
	/*!
		コンストラクタ
	*/
	public APIAccessCallbackArgument( int id, APIRequestResult result, APIError.ERROR_TYPE errType )
	{
		m_nId		= id;
		m_oResult	= result;
		m_errType	= errType;
	}
}
/// <summary>
/// Shape of a request/response payload: user and platform fields plus request and response data
/// held as string-keyed dictionaries.
/// </summary>
public class APIAccessForBase{
	//強制変数:APP
	public string userId;
	public int compassCarrierId;
	public string osType;
	//強制変数
	public Dictionary<string, object> reqData;		//main inside
	//強制変数
	public Dictionary<string, object> resData;	//main inside
	//強制変数
	public int venus_status;		//outside main inside  not use
}

/// <summary>
/// Per-request header fields: the sequence id and the OS, app and device descriptors.
/// </summary>
public class APIAccessForBaseRequest{
	public int apiSequenceId;
	public string osType;
	public string osVersion;
	public string appVersion;
	public string modelName;
}
public class APIAccessOnline{
}
