/*
 * Keeps one websocket to the game server as a Unity component: it builds requests in JSON or
 * MessagePack, sends them, and passes parsed replies to overridable hooks. Connect fills the user
 * id into the URL and runs __Connect, which sets CONNECTING, opens the socket with OAuth headers
 * and waits until the handshake finishes or connectingTimeout passes; on success it sets CONNECTED
 * and attaches the receive handlers. Update then polls the close code and the time since
 * lastReceiptTime, and closes on either. Send numbers each message with sequenceId, and _Send
 * stashes every payload so SendRetry can resend it; ids registered with InitStoreSend also keep
 * their latest payload for SendRetryStore. Each received frame is checked for server errors and
 * goes to OnReceiveError, or is filled into the response object from APISocketOnline and goes to
 * OnReceiveSuccess.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AssetBundles;
using Rising;
using MiniJSON;
using MiniMessagePack;
using MsgPack;
using HTTP;
using SmartBeat;

/// <summary>
/// ゲームサーバーに常駐するwebsocket通信担当
/// </summary>
public class APISocketBase : MonoBehaviour
{
	/// <summary>
	/// 接続状態を表す型
	/// </summary>
	public enum CONNECTION_STATE : int
	{
		INIT,					// [  0]はじめ
		CONNECTING,				// [  1]接続中
		CONNECTED,				// [  2]接続完了
		CLOSING,				// [  3]クローズ中
		CLOSED,					// [  4]クローズ完了
		/// <summary>
		/// __Connect sets CONNECTING_TIMEOUT when the handshake outlasts connectingTimeout or the
		/// socket is dropped while waiting, and ERROR when the handshake finishes without a
		/// connection.
		/// </summary>
		CONNECTING_TIMEOUT = 7,	// [  7]接続中にタイムアウト
		ERROR = 9,				// [  9]エラー状態
	}

	/// <summary>
	/// Selects the serializer that Send uses and the receive handlers that SetMessageHandler
	/// attaches.
	/// </summary>
	public enum MESSAGE_FORMAT : int
	{
		JSON,
		MSGPACK
	}

	// 現在の接続状態
	[SerializeField]
	private CONNECTION_STATE connectionState = CONNECTION_STATE.INIT;

	// 接続先
	private string connectionUrl = null;

	// 最終受信時間(タイムアウト検出用)
	private float lastReceiptTime = 0f;

	// ログ出力モード
	[SerializeField]
	private bool isAccessLog = false;

	/// <summary>
	/// When ticked in the inspector, Send adds isError with the value "1" to the params of every
	/// request.
	/// </summary>
	[SerializeField]
	private bool isDummyFatalError = false;

	/// <summary>
	/// On the JSON path only, Send replaces the serialized request with a fixed string before it is
	/// recorded and sent.
	/// </summary>
	[SerializeField]
	private bool isDebugRequest = false;

	[SerializeField]
	private bool isDebugWorldTop = false;

	/// <summary>
	/// When not NONE, its alias goes into activityId in place of the requested id, while history is
	/// still keyed by the requested id.
	/// </summary>
	[SerializeField]
	private APISocketId.REQUEST_ID forceActivityId = APISocketId.REQUEST_ID.NONE;

	/// <summary>
	/// Nonzero replaces the OAuth user id both in the connect URL and in each message's "me" field.
	/// </summary>
	public int forceMeId = 0;

	public int syncId = 0;


	/// <summary>
	/// The private setter logs every transition, and only this class changes the state.
	/// </summary>
	public CONNECTION_STATE ConnectionState
	{
		get
		{
			return this.connectionState;
		}

		private set
		{
			LogHelper.Log("APISockeBase SET connectionState to " + value);
			this.connectionState = value;
		}
	}

	public bool IsConnected
	{
		get
		{
			if (this.connectionState == CONNECTION_STATE.CONNECTED)
			{
				return true;
			}

			return false;
		}
	}

	public string ConnectionUrl
	{
		get
		{
			return this.connectionUrl;
		}

		set
		{
			this.connectionUrl = value;
		}
	}

	/// <summary>
	/// Seconds allowed for the handshake in __Connect, measured in realtimeSinceStartup; zero or
	/// less disables the check, so the wait lasts until the socket reports done.
	/// </summary>
	public float ConnectingTimeout
	{
		get
		{
			return this.connectingTimeout;
		}

		set
		{
			this.connectingTimeout = value;
		}
	}

	/// <summary>
	/// Seconds without a text, binary or ping arrival before Update calls KickClose; zero or less
	/// turns the idle check off. Example: at 10, a last receipt at 100.0s closes the socket on the
	/// first CONNECTED frame after 110.0s.
	/// </summary>
	public float IdolingTimeout
	{
		get
		{
			return this.idolingTimeout;
		}

		set
		{
			this.idolingTimeout = value;
		}
	}

	/// <summary>
	/// The getter returns false whatever isAccessLog holds, so the timeout log in __Connect does
	/// not print.
	/// </summary>
	public bool IsAccessLog
	{
		get
		{
			return false;
		}
	}
		
	/// <summary>
	/// Defaults to MSGPACK, which also makes Connect append transmethod=msgpack to the URL.
	/// </summary>
	private MESSAGE_FORMAT messageFormat = MESSAGE_FORMAT.MSGPACK;
	private float connectingTimeout = 5f;
	private float idolingTimeout = 10f;
	/// <summary>
	/// Incremented before each message is built, so the first Send carries 1; nothing in this class
	/// resets it, so numbering continues across reconnects.
	/// </summary>
	private int sequenceId = 0;
	/// <summary>
	/// Created in Awake; a send that runs before Awake has no stash to write to.
	/// </summary>
	private APISocketSendStash m_stash;
	/// <summary>
	/// Holds keys only for ids passed to InitStoreSend; each value starts as the id's alias and is
	/// replaced by the latest JSON string sent for that id, while m_store_send_byte holds the
	/// latest MessagePack bytes for the same ids.
	/// </summary>
	private Dictionary<APISocketId.REQUEST_ID, string> m_store_send = new Dictionary<APISocketId.REQUEST_ID, string>();
	private Dictionary<APISocketId.REQUEST_ID, byte[]> m_store_send_byte = new Dictionary<APISocketId.REQUEST_ID, byte[]>();

	/// <summary>
	/// 送信履歴を保持
	/// </summary>
	/// <param name="socketId">Socket identifier.</param>
	public void InitStoreSend( APISocketId.REQUEST_ID socketId )
	{
		// Registering, or registering again, resets the value to the alias and drops any stored
		// bytes.
		m_store_send[ socketId ] = socketId.GetAlias();
		m_store_send_byte.Remove( socketId );
	}

	/// <summary>
	/// 送信履歴を消去する
	/// </summary>
	/// <param name="socketId">Socket identifier.</param>
	public void ResetStoreSend( APISocketId.REQUEST_ID socketId )
	{
		// The bytes are removed only for registered ids, and both maps lose the id together.
		if( m_store_send.ContainsKey( socketId ) )
		{
			m_store_send.Remove( socketId );
			m_store_send_byte.Remove( socketId );
		}
	}

	/// <summary>
	/// 履歴に送るやつを保存しておく
	/// </summary>
	/// <param name="socketId">Socket identifier.</param>
	private void SetStoreSend( APISocketId.REQUEST_ID socketId, string sendStr )
	{
		// Unregistered ids are ignored, so history is kept only for ids registered through
		// InitStoreSend.
		if( m_store_send.ContainsKey( socketId ) )
		{
			m_store_send[ socketId ] = sendStr;
		}
	}

	[SerializeField]
	private int tmpUserId = 12;

	public int GetTmpUserId()
	{
		return tmpUserId;
	}

	//---------------------------------------
	#region インスタンスメソッド

	/// <summary>
	/// コンポーネント起動直後の処理
	/// </summary>
	void Awake()
	{
		m_stash = new APISocketSendStash();

		//全部無効になるもの
		RegisterCallbackController.Initialize();
		// Every Error or Exception log that RegisterCallbackController passes to CallbackLog drops
		// the connection.
		RegisterCallbackController.Add(this.CallbackLog);
	}

	/// <summary>
	/// LogCallback時に呼ばれるメソッド
	/// </summary>
	/// <remarks>例外発生時にサーバ接続を切断</remarks>
	/// <param name="log">エラー文</param>
	/// <param name="stack">スタックトレース</param>
	/// <param name="type">エラータイプ</param>
	private void CallbackLog(string log, string stack, LogType type)
	{
		if (type == LogType.Error || type == LogType.Exception)
		{
			DisConnect();
		}
	}

	/// <summary>
	/// 接続処理を行います
	/// </summary>
	/// <remarks>
	/// サーバーの接続状態は ConnectionState で通知します。
	/// </remarks>
	/// <param name="isNoOAuth">OAuthの有無</param>
	/// <seealso cref="CONNECTION_STATE"/>
	/// <returns> <see cref="IEnumerator"/>/</returns>
	public IEnumerator Connect(bool isNoOAuth=false)
	{
		// ConnectionUrl is a format string whose {0} receives the user id; the MessagePack suffix
		// begins with "&", so the URL is expected to carry a query already.
		string url = this.ConnectionUrl;

		if (this.forceMeId == 0)
		{
			url = string.Format(url, Neptune.OAuth.NpOAuth.Instance.UserId);
		}
		else
		{
			url = string.Format(url, this.forceMeId);
		}
			
		if (this.messageFormat == MESSAGE_FORMAT.MSGPACK)
		{
			url += "&transmethod=msgpack";
		}

		// StopCoroutine by name affects only coroutines started by that name on this component; it
		// keeps an earlier handshake from running alongside the new one.
		base.StopCoroutine("__Connect");
		
		yield return RsUtil.StartCoroutineSafe(this, "__Connect", url);
	}

	/// <summary>
	/// リクエスト発行用JSON作成コード
	/// </summary>
	/// <remarks>
	/// 非同期にリクエストを行います。
	/// "OnReceiveSuccess" または "OnReceiveError" にて結果を通知するので、
	/// 必要に応じてオーバーライドして下さい。
	/// <paramref name="isRetry"/> はTRUEの場合、パラメータに専用の値が付与されます。
	/// </remarks>
	/// <param name="id">リクエストID</param>
	/// <param name="param">リクエストパラメータ</param>
	/// <param name="isRetry">リトライか</param>
	/// <returns>送信処理を行ったら true</returns>
	public bool Send(APISocketId.REQUEST_ID id, APISocketParameterBase param, bool isRetry = false)
	{
		// The header form presets "me" to the OAuth user id, which forceMeId may overwrite below.
		APISocketMessage message = new APISocketMessage(true);

		if (this.forceActivityId == APISocketId.REQUEST_ID.NONE)
		{
			message.SetMessageId(id.GetAlias());
		}
		else
		{
			message.SetMessageId(this.forceActivityId.GetAlias());
		}
		
		if (this.forceMeId != 0)
		{
			message.SetMe(this.forceMeId);
		}

		if (this.isDummyFatalError)
		{
			message.AddMessageParam("isError", 1);
		}

		// Integer flags are stored as strings, so isError and isRetry travel as "1".
		if (isRetry)
		{
			message.AddMessageParam("isRetry", 1);
		}

		// 任意引数の設定
		if (param != null)
		{
			// The parameter keys are added after the flags, so a parameter using the same key
			// overwrites a flag.
			param.SetRequest(message);
		}

		sequenceId++;
		// Placed in the preset, so it sits at the top level of content beside me and activityId,
		// not inside params; the third Send carries "3".
		message.AddPreset("sequenceId", sequenceId.ToString());

		// Send
		if (this.messageFormat == MESSAGE_FORMAT.JSON)
		{
			string json_string = message.ToJsonString();

			if (this.isDebugRequest)
			{
				json_string = "{\"me\":\"12\",\"activityId\":\"120201\",\"params\":{\"dungeonId\":1000,\"password\":9999,\"message\":\"test\"}}";
			}

			// The JSON path records the history in m_store_send; MessagePack sends keep their bytes separately.
			SetStoreSend( id, json_string );

			// _Send returns true even without a socket, so Send returns false only when
			// messageFormat matches neither branch.
			return _Send(json_string);
		}
		else if (this.messageFormat == MESSAGE_FORMAT.MSGPACK)
		{
			byte[] msgpackByte = message.ToMsgpackByte();

			// Bytes are kept only for ids registered through InitStoreSend.
			if( m_store_send.ContainsKey( id ) )
			{
				m_store_send_byte[ id ] = msgpackByte;
			}
			
			return _Send(msgpackByte);
		}

		return false;
	}

	/// <summary>
	/// Resends whatever the stash pops, in the current format and unchanged, including its original
	/// sequenceId and without an isRetry flag; _Send stashes it again as it goes out.
	/// </summary>
	public bool SendRetry()
	{
		if (this.messageFormat == MESSAGE_FORMAT.JSON)
		{
			string json_string = m_stash.Pop();

			if (json_string == null)
			{
				LogHelper.LogWarning("no exist json stash");
				return false;
			}

			return _Send(json_string);
		}
		else if (this.messageFormat == MESSAGE_FORMAT.MSGPACK)
		{
			byte[] msgpackByte = m_stash.PopByte();

			if (msgpackByte == null)
			{
				LogHelper.LogWarning("no exist msgpack byte");
				return false;
			}
			
			return _Send(msgpackByte);
		}
		
		return false;
		
	}

	/// <summary>
	/// Resends the stored request only for ids registered through InitStoreSend; until a send updates
	/// it, the stored value is just the id's alias.
	/// </summary>
	public bool SendRetryStore( APISocketId.REQUEST_ID socketId )
	{
		if( m_store_send.ContainsKey( socketId ) )
		{
			// In MSGPACK mode with no bytes recorded yet, it falls back to sending the stored
			// string as a text frame.
			if( this.messageFormat == MESSAGE_FORMAT.MSGPACK && m_store_send_byte.ContainsKey( socketId ) )
			{
				return _Send( m_store_send_byte[ socketId ] );
			}
			return _Send( m_store_send[ socketId ] );
		}
		else
		{
			LogHelper.LogWarning("no store : " + socketId);
			return false;
		}
	}

	/// <summary>
	/// Stashes before checking the socket, so the payload is kept for SendRetry even when there is
	/// no connection.
	/// </summary>
	private bool _Send(string json_string)
	{
		m_stash.Stash(json_string);
		
		if (this.m_ws != null)
		{
			this.m_ws.Send(json_string);
		}
		else
		{
			LogHelper.LogWarning("m_ws no exist");
		}
		
		return true;
	}
	
	/// <summary>
	/// Matches the string overload but logs nothing when there is no socket.
	/// </summary>
	private bool _Send(byte[] msgpackByte)
	{
		m_stash.Stash(msgpackByte);

		if (this.m_ws != null)
		{
			this.m_ws.Send(msgpackByte);
		}

		return true;
	}
	
	/// <summary>
	/// DisConnect, OnClosed, KickClose and the connect timeout each null this while moving the
	/// state out of CONNECTED, which lets Update dereference it whenever the state is CONNECTED.
	/// </summary>
	[SerializeField]
	private HTTP.WebSocket m_ws = null;


	//---------------------------------------
	#region Private Methods

	/// <summary>
	/// サーバーに websocket 接続
	/// </summary>
	/// <returns> <see cref="IEnumerator"/>/</returns>
	/// <seealso cref="HTTP.WebSocket"/>
	/// <param name="url">接続先 URL.</param>
	private IEnumerator __Connect(string url)
	{
		// The state becomes CLOSED only in a later Update once the socket is gone, so a Connect
		// that follows DisConnect in the same frame does nothing.
		if (this.ConnectionState == CONNECTION_STATE.CLOSING)
		{
			yield break;
		}

		if (this.ConnectionState == CONNECTION_STATE.CONNECTED)
		{
			LogHelper.Log("APISocketBase.__Connect() already connected");
			yield break;
		}

		if (this.m_ws != null)
		{
		}

		// 接続中状態にしておく
		this.ConnectionState = CONNECTION_STATE.CONNECTING;

		// create HTTP.WebSocket instance
		this.m_ws = new WebSocket();

		// api-signature-same-to-api
		string _method = "POST";
		// The OAuth headers are signed as a POST to the server's socket/Index path with no
		// parameters, not as a request to the websocket URL itself.
		string _urlForGenerateHeader = APIAgent.ServerPath + "socket/Index";
		Dictionary<string, string> optionalHeaders = Neptune.OAuth.NpOAuth.Instance.RequestHeaderDic(_method, _urlForGenerateHeader, null);

		// create WebSocketClient's handshake with header 
		this.m_ws.Connect(url, optionalHeaders);

		// 開始時刻
		float connectingStartTime = Time.realtimeSinceStartup;

		// 成功もしくはタイムアウトするまでループ
		while (this.m_ws != null && !this.m_ws.isDone)
		{
			yield return null;

			// タイムアウトチェック
			if (this.connectingTimeout > 0f &&
				(Time.realtimeSinceStartup - connectingStartTime) > this.connectingTimeout)
			{
				if (this.IsAccessLog)
				{
					LogHelper.Log("APISocketBase.__Connect() timeout");
				}
				this.ConnectionState = CONNECTION_STATE.CONNECTING_TIMEOUT;
				// 仲間外れにしちゃう
				this.m_ws = null;

				// タイムアウトエラーが発生時にスマートビートにログを残す
				SmartBeat.SmartBeat.HandleLog(new SocketTimeoutException(string.Format("Connection Timeout {0}sec", this.connectingTimeout)));

				yield break;
			}
		}
		// websocket close_on_connect bud:Fix
		if (this.m_ws == null)
		{
			// Reached when m_ws was nulled during the wait; this overrides the CLOSING that
			// DisConnect may have set.
			ConnectionState = CONNECTION_STATE.CONNECTING_TIMEOUT;
			this.m_ws = null;
			yield break;
		}

		// isDone without connected means the handshake failed; the socket stays referenced and its
		// exception is logged.
		if (this.m_ws.connected)
		{
			// 成功したら接続中に切り替え
			this.ConnectionState = CONNECTION_STATE.CONNECTED;
			// Resets the idle timer so the idle timeout counts from the moment of connection.
			this.lastReceiptTime = Time.realtimeSinceStartup;

			this.SetMessageHandler();
		}
		else
		{
			LogHelper.LogWarning("APISocketBase._Connect(" + url + ") m_ws.exception = " + this.m_ws.exception);
			this.ConnectionState = CONNECTION_STATE.ERROR;
		}
	}

	// handle websocket messages
	/* asynchrnous callback */
	void Update()
	{
		if (this.ConnectionState == CONNECTION_STATE.CONNECTED)
		{
			// Codes 0 and -1 both mean no close event; -1 is also the code that SendCloseMessage
			// sends.
			if (this.m_ws.GetCloseEventCode() != 0 && (int)this.m_ws.GetCloseEventCode() != -1)
			{
				OnClosed();
			}

			// タイムアウトチェック
			else if (this.idolingTimeout > 0f &&
					(Time.realtimeSinceStartup - this.lastReceiptTime) > this.idolingTimeout)
			{
				KickClose();
			}
		}
		else if(this.ConnectionState == CONNECTION_STATE.CLOSING)
		{
			// websocket close_on_connect bud:Fix
			if (this.m_ws == null || !this.m_ws.connected)
			{
				this.ConnectionState = CONNECTION_STATE.CLOSED;
			}
		}
	}

	private void SetMessageHandler()
	{
		// Pings only refresh the idle timer.
		m_ws.OnPingRecv += new HTTP.WebSocket.OnPingHandler(OnPing);

		if (this.messageFormat == MESSAGE_FORMAT.JSON)
		{
			m_ws.OnTextMessageRecv += new HTTP.WebSocket.OnTextMessageHandler(OnReceived);
		}
		else
		{
			// In MSGPACK mode both text and binary frames are handled, and text frames still go
			// through the JSON parser.
			m_ws.OnTextMessageRecv += new HTTP.WebSocket.OnTextMessageHandler(OnReceived);
			m_ws.OnBinaryMessageRecv += new HTTP.WebSocket.OnBinaryMessageHandler(OnReceivedByte);
		}
	}

	private void RemoveMessageHandler()
	{
		m_ws.OnPingRecv -= OnPing;

		if (this.messageFormat == MESSAGE_FORMAT.JSON)
		{
			m_ws.OnTextMessageRecv -= new HTTP.WebSocket.OnTextMessageHandler(OnReceived);
		}
		else
		{
			m_ws.OnTextMessageRecv -= new HTTP.WebSocket.OnTextMessageHandler(OnReceived);
			m_ws.OnBinaryMessageRecv -= new HTTP.WebSocket.OnBinaryMessageHandler(OnReceivedByte);
		}
	}

	/// <summary>
	/// Handlers are removed before the close message so no receive callback runs during the close;
	/// the state moves to CLOSING only from CONNECTING or CONNECTED, and NotifyClosed is not called
	/// here.
	/// </summary>
	public void DisConnect()
	{
		if (this.m_ws != null)
		{
			this.RemoveMessageHandler();
			this.SendCloseMessage();
			
			this.m_ws = null;
		}
		if (this.ConnectionState == CONNECTION_STATE.CONNECTING || this.ConnectionState == CONNECTION_STATE.CONNECTED)
		this.ConnectionState = CONNECTION_STATE.CLOSING;
	}

	/// <summary>
	/// Handles a close reported by the socket: no close message is sent back, and the state goes
	/// straight to CLOSED.
	/// </summary>
	private void OnClosed()
	{
		if (this.m_ws != null)
		{
			this.RemoveMessageHandler();
			this.m_ws = null;
		}

		this.ConnectionState = CONNECTION_STATE.CLOSED;

		NotifyClosed();
	}

	/// <summary>
	/// Closes after the idle timeout: sends a close message, then goes to CLOSED at once, skipping
	/// CLOSING.
	/// </summary>
	private void KickClose()
	{
		if (this.m_ws != null)
		{
			this.RemoveMessageHandler();

			this.SendCloseMessage();
		}
		this.m_ws = null;

		this.ConnectionState = CONNECTION_STATE.CLOSED;

		NotifyClosed();
	}

	private void SendCloseMessage()
	{
		if (m_ws != null)
		{
			try
			{
				// Exceptions from Close are caught and logged, so the caller still nulls m_ws
				// afterwards.
				m_ws.Close((WebSocket.CloseEventCode)(-1), "Quit");
			}
			catch (Exception e)
			{
				LogHelper.LogError(e);
			}
		}
	}

	/// <summary>
	/// Called after the state reaches CLOSED in OnClosed and KickClose; an override replaces this
	/// null assignment unless it calls base.
	/// </summary>
	protected virtual void NotifyClosed()
	{
		this.m_ws = null;
	}

	private void OnPing()
	{
		this.lastReceiptTime = Time.realtimeSinceStartup;
	}

	protected virtual void OnReceiveSuccess(object obj)
	{
	}

	protected virtual void OnReceiveError(APISocketErrorParam error)
	{
	}

	private void OnReceived(string msg)
	{
		// The idle timer is refreshed before parsing, so even an error frame keeps the connection
		// alive.
		this.lastReceiptTime = Time.realtimeSinceStartup;

		JSONObject jsonObj = new JSONObject(msg);

		// Any frame with a "type" field is treated as a server error notice: its content is logged
		// and dropped without reaching OnReceiveError.
		if (jsonObj.HasField("type"))
		{
			var errorContent = jsonObj.GetJSONObject("content");
			LogHelper.LogWarning("error notice by websocket server" + "\n" + errorContent.ToString());
			return;
		}

		APISocketId.REQUEST_ID socket_id = APISocketId.REQUEST_ID.NONE;

		try
		{
			// Enum.Parse matches member names or numeric strings, not the RsEnumAlias strings that
			// OnReceivedByte compares against.
			socket_id = (APISocketId.REQUEST_ID)Enum.Parse(typeof(APISocketId.REQUEST_ID), jsonObj.GetString("activityId"));
		}
		catch (Exception e)
		{
			LogHelper.Log("error : " + e.ToString());
			socket_id = APISocketId.REQUEST_ID.NONE;
		}

		// An unknown id is only logged; processing goes on with NONE.
		if (socket_id == APISocketId.REQUEST_ID.NONE)
		{
			LogHelper.LogWarning("no activity_id : " + msg);
		}

		int status = jsonObj.GetInt("status");

		//サーバ側で判定したエラー
		APISocketErrorParam errorInfo = OnReceived_IsError(msg, jsonObj, socket_id, status);

		#region エラー処理

		if (errorInfo != null)
		{
			this.OnReceiveError(errorInfo);

			return;
		}
		#endregion

		// Ids absent from APISocketOnline's table throw from its dictionary lookup; this check
		// covers only a created object that isn't an APISocketCallbackBase.
		APISocketCallbackBase respons = APISocketOnline.GetBase(socket_id);
		if (respons == null)
		{
			return;
		}

		if (jsonObj.HasField("notice"))
		{
			respons.notice = jsonObj.GetString("notice").AdjustReturnKeyWord();
		}

		// The id is set before GetResponse so an override can read it while filling its fields.
		respons.id = socket_id;

		// 通信内容を格納
		respons.GetResponse(jsonObj);

		// 成功結果を通知
		this.OnReceiveSuccess(respons);
	}

	/// <summary>
	/// ゲームサーバーからのエラーのパース処理
	/// </summary>
	/// <returns>APIResponseError. エラーがなければ null</returns>
	/// <param name="msg">Msg.</param>
	/// <param name="json">Json.</param>
	/// <param name="id">Identifier.</param>
	/// <param name="status">Status.</param>
	private APISocketErrorParam OnReceived_IsError(string msg, JSONObject json, APISocketId.REQUEST_ID id, int status)
	{
		// レスポンス種別が異常
		if (status !=1)
		{
			LogHelper.LogWarning("response error : " + msg);
			APISocketErrorParam errorInfo = new APISocketErrorParam();
			errorInfo.errorCode = json.GetString("errorCode");
			errorInfo.errorMessage = json.GetString("errorMessage").AdjustReturnKeyWord();

			int linkType = json.GetInt("linkType");

			// linkType 1 marks the error as a socket error; any other value leaves isSocketErr
			// false.
			if (linkType == 1)
			{
				errorInfo.isSocketErr = true;
			}

			return errorInfo;
		}

		// A maintenance object turns an otherwise successful response into an error that carries
		// only errorMessage.
		JSONObject maintenanceJson = json.GetJSONObject("maintenance");
		if (maintenanceJson != null)
		{
			APISocketErrorParam errorInfo = new APISocketErrorParam();
			string url = maintenanceJson.GetString("detailUrl");

			// 暗号化されていたら、復号する
			url = APIAgent.Instance.FixPath(url);

			errorInfo.errorMessage = json.GetString("errorMessage").AdjustReturnKeyWord();
			return errorInfo;
		}

		//blacklist
		int isClose = json.GetInt("isClose");
		if (isClose > 0)
		{
			return new APISocketErrorParam { errorMessage = json.GetString("errorMessage").AdjustReturnKeyWord() };
		}

		return null;
	}

	private void OnReceivedByte(byte[] msg)
	{
		this.lastReceiptTime = Time.realtimeSinceStartup;

		Dictionary<string, object> jsonObj = new MiniMessagePacker()
				.Unpack(msg) as Dictionary<string, object>;
		
		if( jsonObj == null )
		{
			LogHelper.LogError("NULL po");
		}

		APISocketId.REQUEST_ID socket_id = APISocketId.REQUEST_ID.NONE;

		object objDump;

		if (jsonObj.TryGetValue("activityId", out objDump))
		{
			string activityId = Convert.ToString(objDump);

			// Walks every member and takes the first whose alias equals activityId; for example
			// "WS0101" resolves to GUILD_CHAT, and no match leaves NONE.
			foreach (APISocketId.REQUEST_ID id in Enum.GetValues(typeof(APISocketId.REQUEST_ID)))
			{
				if (Convert.ToString(activityId) == id.GetAlias())
				{
					socket_id = id;
					break;
				}
			}
		}

		if (socket_id == APISocketId.REQUEST_ID.NONE)
		{
			LogHelper.LogWarning("no activity_id : " + msg);
		}

		// A missing status stays 0, which OnReceivedByte_IsError treats as an error.
		int status = 0;

		if (jsonObj.TryGetValue("status", out objDump))
		{
			status = Convert.ToInt32(objDump);
		}

		//サーバ側で判定したエラー
		APISocketErrorParam errorInfo = this.OnReceivedByte_IsError(jsonObj, socket_id, status);

		#region エラー処理

		if (errorInfo != null)
		{
			this.OnReceiveError(errorInfo);

			return;
		}
		#endregion

		APISocketCallbackBase respons = APISocketOnline.GetBase(socket_id);
		// Unlike the JSON path, a missing response object is reported to OnReceiveError as a
		// response error.
		if (respons == null)
		{
			LogHelper.LogWarning("response null");

			APISocketErrorParam dummyErr = new APISocketErrorParam();

			dummyErr.isResponseErr = true;

			this.OnReceiveError(dummyErr);

			return;
		}

		respons.id = socket_id;

		// 通信内容を格納
		respons.GetResponse(jsonObj);

		// 成功結果を通知
		this.OnReceiveSuccess(respons);
	}
	
	private APISocketErrorParam OnReceivedByte_IsError(Dictionary<string, object> msgpackObj, APISocketId.REQUEST_ID id, int status)
	{
		// レスポンス種別が異常

		if (status != 1)
		{
			APISocketErrorParam errorInfo = new APISocketErrorParam();

			object objDump;

			if (msgpackObj.TryGetValue("errorCode", out objDump))
			{
				errorInfo.errorCode = Convert.ToString(objDump);
			}

			if (msgpackObj.TryGetValue("errorMessage", out objDump))
			{
				errorInfo.errorMessage = Convert.ToString(objDump).AdjustReturnKeyWord();
			}

			int linkType = 0;

			if (msgpackObj.TryGetValue("linkType", out objDump))
			{
				linkType = Convert.ToInt32(objDump);
			}

			if (linkType == 1)
			{
				errorInfo.isSocketErr = true;
			}

			return errorInfo;
		}

		return null;
	}
	
	//---------------------------------------
	//MonoBehaviourメソッド

	void OnApplicationPause(bool pause)
	{
		if (pause)
		{
		}
	}

	#endregion
	#endregion
}
