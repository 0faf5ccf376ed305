/*
 * Wraps the base socket with one-request-at-a-time sending, connection retries, a connecting
 * dialog and per-request-id callbacks. Send stores the request in m_sendParam and starts
 * _SendReady. _SendReady marks the status SENDING, runs _Connect until it connects or runs out of
 * retries, then starts _Send, which sends the request and arms a timeout. Replies come back
 * through OnReceiveSuccess or OnReceiveError, which clear the pending request, stop the timeout,
 * reset the status to OK and call the callback registered with Entry for that id. Connection loss
 * is reported through NotifyClosed and CallbackClosed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class APISocket : APISocketBase
{
	public delegate void APISocketCallbackClose();

	public delegate void APISocketCallbackError(APISocketErrorParam err);

	public delegate void APISocketCallbackComplete(object obj);

	/// <summary>
	/// OK means no request is pending. SENDING is set by _SendReady and reset by both receive
	/// handlers.
	/// </summary>
	private enum SEND_STATUS
	{
		OK,
		SENDING
	}

	private class SendParam
	{
		public APISocketId.REQUEST_ID socketId;

		public APISocketParameterBase param;

		public int retryCount;

		public SendParam()
		{
			this.socketId = APISocketId.REQUEST_ID.NONE;
			this.param = null;
			this.retryCount = 0;
		}

		public SendParam(APISocketId.REQUEST_ID _socketId, APISocketParameterBase _param, int _retryCount)
		{
			this.socketId = _socketId;
			this.param = _param;
			this.retryCount = _retryCount;
		}
	}

	/// <summary>
	/// Holds one callback per request id. Entry overwrites an id, Exit removes it, and
	/// CallbackClosed clears all of them when no m_close is set.
	/// </summary>
	private Dictionary<APISocketId.REQUEST_ID, APISocketCallBack> dict_callback = new Dictionary<APISocketId.REQUEST_ID, APISocketCallBack>();

	private APISocket.APISocketCallbackClose m_close;

	/// <summary>
	/// Counts the attempts made since Connect. _Connect compares it with ConnectRetryLimit and
	/// resets it to 0 on success.
	/// </summary>
	private int ConnectTryCount;

	/// <summary>
	/// Set when _Connect gives up and read by _SendReady to skip sending. It is reset at the start
	/// of each _Connect.
	/// </summary>
	private bool connectingError;

	[SerializeField]
	private APISocket.SEND_STATUS _m_sendStatus;

	private IEnumerator m_sendCoroutine;

	private APISocket.SendParam m_sendParam;

	private UIDialog connectingDialog;

	/// <summary>
	/// Seconds that SendWithTimeOut waits for a reply before reporting a timeout error.
	/// </summary>
	private float timeOutTime = 10f;

	private static APISocket instance = null;

	public static APISocket Instance
	{
		get
		{
			// Cached on first use. It stays null while no APISocket exists in the loaded scenes,
			// and a later get searches again.
			if (APISocket.instance == null)
			{
				APISocket.instance = (APISocket)UnityEngine.Object.FindObjectOfType(typeof(APISocket));
			}
			return APISocket.instance;
		}
	}

	public bool AutoReconnect
	{
		get;
		set;
	}

	public int ConnectRetryLimit
	{
		get;
		set;
	}

	/// <summary>
	/// Starts a fresh retry cycle. The returned Coroutine can be yielded on to wait for the
	/// connection.
	/// </summary>
	public Coroutine Connect()
	{
		this.ConnectTryCount = 0;
		return RsUtil.StartCoroutineSafe(this, this._Connect());
	}

	public void Close()
	{
		this.DisConnect();
	}

	private IEnumerator _DelayConnect()
	{
		yield return new WaitForSeconds(0.5f);
		yield break;
	}

	private IEnumerator _Connect()
	{
		if (this.IsAccessLog)
		{
			LogHelper.Log("APISocket._Connect()");
		}
		this.connectingError = false;
		// Waits out a connection attempt already in progress so that two attempts do not overlap.
		while (this.ConnectionState == APISocketBase.CONNECTION_STATE.CONNECTING)
		{
			yield return null;
		}
		if (this.IsConnected)
		{
			yield break;
		}
		LogHelper.Log("APISocket._Connect() ConnectTryCount=" + this.ConnectTryCount);
		this.ShowConnectingIndicator();
		yield return RsUtil.StartCoroutineSafe(this, base.Connect(false));
		if (!this.IsConnected)
		{
			if (this.IsAccessLog)
			{
				LogHelper.Log("APISocket._Connect() Failed ConnectTryCount=" + this.ConnectTryCount);
			}
			// A negative limit retries forever. With a limit of 2, the attempts with counts 0, 1
			// and 2 fail and each retries; the fourth, with count 3, fails and gives up, so there
			// are four attempts in all. Each retry is a nested _Connect, so the outer levels close
			// the indicator again after it returns.
			if (this.ConnectRetryLimit < 0 || this.ConnectTryCount <= this.ConnectRetryLimit)
			{
				yield return new WaitForSeconds(0.5f);
				this.ConnectTryCount++;
				yield return RsUtil.StartCoroutineSafe(this, this._Connect());
			}
			else
			{
				// Set before the close callbacks run, so _SendReady sees the error and does not
				// send.
				this.connectingError = true;
				this.CallbackClosed();
				this.CloseConnectingIndicator();
				yield break;
			}
		}
		else
		{
			this.ConnectTryCount = 0;
		}
		this.CloseConnectingIndicator();
		yield break;
	}

	private bool ConnectingError()
	{
		if (this.connectingError)
		{
			return true;
		}
		return false;
	}

	private APISocket.SEND_STATUS m_sendStatus
	{
		get
		{
			return this._m_sendStatus;
		}
		set
		{
			LogHelper.Log("m_sendStatus " + this._m_sendStatus + " >>> " + value);
			this._m_sendStatus = value;
		}
	}

	/// <summary>
	/// _hidden only skips showing the dialog here; the dialog shown by _Connect still appears.
	/// </summary>
	private IEnumerator _SendReady(bool _hidden = false)
	{
		if (this.m_sendParam == null)
		{
			this.OnReceiveError(null);
			yield break;
		}
		if (!_hidden)
		{
			this.ShowConnectingIndicator();
		}
		// A Send made while another is in flight ends here. Send has already replaced m_sendParam,
		// so OnReceiveError stops the running send and reports the error to the newest request's
		// callback.
		if (!this.CheckSendStatus())
		{
			this.OnReceiveError(null);
			yield break;
		}
		this.m_sendStatus = APISocket.SEND_STATUS.SENDING;
		yield return RsUtil.StartCoroutineSafe(this, this._Connect());
		if (!this.ConnectingError())
		{
			if (this.m_sendParam == null)
			{
				this.OnReceiveError(null);
				yield break;
			}
			// A NONE request only makes sure the socket is connected; no message is sent.
			if (this.m_sendParam.socketId == APISocketId.REQUEST_ID.NONE)
			{
				this.OnReceiveSuccess(null);
			}
			else
			{
				// Kept so that the receive handlers can stop it and CheckSendStatus can see that a
				// send is running.
				this.m_sendCoroutine = this._Send();
				RsUtil.StartCoroutineSafe(this, this.m_sendCoroutine);
			}
		}
		yield break;
	}

	private bool CheckSendStatus()
	{
		return this.m_sendStatus == APISocket.SEND_STATUS.OK && this.m_sendCoroutine == null;
	}

	private IEnumerator _Send()
	{
		if (this.m_sendParam == null)
		{
			yield break;
		}
		// Stopping _Send does not stop this nested coroutine, so the receive handlers also stop
		// SendWithTimeOut by name.
		yield return RsUtil.StartCoroutineSafe(this, "SendWithTimeOut", this.timeOutTime);
		yield break;
	}

	private IEnumerator SendWithTimeOut(float time)
	{
		base.Send(this.m_sendParam.socketId, this.m_sendParam.param, false);
		// Code past this wait runs only if no reply stopped the coroutine in time.
		yield return new WaitForSeconds(time);
		string sendedSocketId = "NoSocketID";
		string paramDetail = string.Empty;
		if (this.m_sendParam != null)
		{
			sendedSocketId = this.m_sendParam.socketId.GetAlias();
			if (this.m_sendParam.param != null)
			{
				paramDetail = this.m_sendParam.param.ParameterDetail();
			}
		}
		SmartBeat.SmartBeat.HandleLog(new SocketTimeoutException(string.Format("Send Timeout {0}sec {1}{2}", time, sendedSocketId, paramDetail)));
		APISocketErrorParam error = new APISocketErrorParam();
		error.isTimeOut = true;
		this.OnReceiveError(error);
		yield break;
	}

	protected override void OnReceiveSuccess(object obj)
	{
		LogHelper.Log("APISocket.OnReceiveSuccess() " + obj);
		APISocketCallbackBase callbackBase = obj as APISocketCallbackBase;
		if (callbackBase != null)
		{
			// Another player's GVG_ATTACK shares the id of this client's own attack request, so it
			// must not complete the pending send.
			bool isOtherAttack = false;
			if (callbackBase.id == APISocketId.REQUEST_ID.GVG_ATTACK)
			{
				APISocketCallbackGvGAttack gvgAttack = (object)callbackBase as APISocketCallbackGvGAttack;
				if (!gvgAttack.IsMyAttack)
				{
					isOtherAttack = true;
				}
			}
			if (this.m_sendParam != null && this.m_sendParam.socketId == callbackBase.id && !isOtherAttack)
			{
				this.CloseConnectingIndicator();
				if (this.m_sendCoroutine != null)
				{
					base.StopCoroutine(this.m_sendCoroutine);
					this.m_sendCoroutine = null;
				}
				base.StopCoroutine("SendWithTimeOut");
				this.m_sendStatus = APISocket.SEND_STATUS.OK;
				this.m_sendParam = null;
			}
			// Runs for every callback object whose id is registered, including replies that no
			// pending send is waiting for.
			if (this.dict_callback.ContainsKey(callbackBase.id))
			{
				this.dict_callback[callbackBase.id].CallBack(callbackBase);
			}
		}
	}

	protected override void OnReceiveError(APISocketErrorParam error)
	{
		if (error != null)
		{
			LogHelper.Log("APISocket.OnReceiveError() error = " + error.errorMessage + "(" + error.errorCode + ")");
		}
		this.CloseConnectingIndicator();
		if (this.m_sendCoroutine != null)
		{
			base.StopCoroutine(this.m_sendCoroutine);
			this.m_sendCoroutine = null;
		}
		base.StopCoroutine("SendWithTimeOut");
		this.m_sendStatus = APISocket.SEND_STATUS.OK;
		LogHelper.Log("APISocket.OnReceiveError() m_sendParam = " + this.m_sendParam);
		if (this.m_sendParam != null)
		{
			LogHelper.Log("APISocket.OnReceiveError() m_sendParam.socketId = " + this.m_sendParam.socketId);
			if (this.dict_callback.ContainsKey(this.m_sendParam.socketId))
			{
				this.dict_callback[this.m_sendParam.socketId].CallBackError(error);
			}
		}
		// Cleared last, after its id has been used to find the error callback.
		this.m_sendParam = null;
	}

	protected override void NotifyClosed()
	{
		// With AutoReconnect set, neither base.NotifyClosed nor the close callbacks run.
		if (this.AutoReconnect)
		{
			RsUtil.StartCoroutineSafe(this, this._DelayConnect());
		}
		else
		{
			base.NotifyClosed();
			this.CallbackClosed();
		}
	}

	private void CallbackClosed()
	{
		// A callback set with SetClose replaces the per-id close handlers, and the registrations
		// are then kept.
		if (this.m_close != null)
		{
			this.m_close();
		}
		else
		{
			using (Dictionary<APISocketId.REQUEST_ID, APISocketCallBack>.KeyCollection.Enumerator enumerator = this.dict_callback.Keys.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					APISocketId.REQUEST_ID current = enumerator.Current;
					this.dict_callback[current].CallBackClose();
				}
			}
			// After this clear, callers must call Entry again to receive replies.
			this.dict_callback.Clear();
		}
	}

	/// <summary>
	/// A later Entry for the same id replaces the earlier one. This overload stores a close handler
	/// and no error handler; the next overload does the reverse.
	/// </summary>
	public bool Entry(APISocketId.REQUEST_ID id, APISocket.APISocketCallbackComplete callback_delegate, APISocket.APISocketCallbackClose callback_close_delegate)
	{
		APISocketCallBack value = new APISocketCallBack(callback_delegate, callback_close_delegate);
		this.dict_callback[id] = value;
		return true;
	}

	public bool Entry(APISocketId.REQUEST_ID id, APISocket.APISocketCallbackComplete callback_delegate, APISocket.APISocketCallbackError callback_error_delegate)
	{
		APISocketCallBack value = new APISocketCallBack(callback_delegate, callback_error_delegate);
		this.dict_callback[id] = value;
		return true;
	}

	public void SetClose(APISocket.APISocketCallbackClose callback_close)
	{
		this.m_close = callback_close;
	}

	public bool Exit(APISocketId.REQUEST_ID id)
	{
		return this.dict_callback.Remove(id);
	}

	/// <summary>
	/// Always returns true, whether or not the send can start.
	/// </summary>
	public bool Send(APISocketId.REQUEST_ID id, APISocketParameterBase param, int retryCnt = 1, bool _hidden = false)
	{
		LogHelper.Log(string.Concat(new object[]
		{
			"APISocket.Send() id=",
			id,
			" param=",
			(param != null) ? param.GetType().ToString() : "null"
		}));
		// Overwrites any pending request before _SendReady checks the status.
		this.m_sendParam = new APISocket.SendParam(id, param, retryCnt);
		RsUtil.StartCoroutineSafe(this, this._SendReady(_hidden));
		return true;
	}

	private void ShowConnectingIndicator()
	{
		UIDialogLoadingConnect.ShowDialog(true, 0f, 0.003921569f, false);
	}

	private void CloseConnectingIndicator()
	{
		UIDialogLoadingConnect.HideDialog(true, false);
	}
}
