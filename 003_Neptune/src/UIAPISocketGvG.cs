/*
 * Keeps one websocket for guild battle and guild chat up while at least one key is held, asking
 * the server for the socket URL first when masterDataManager has none. Connect records a key and
 * connects unless already connected. Disconnect drops a key and closes only when none remain. Each
 * request id is registered to forward replies to the public callback fields. A close while keys
 * remain starts a reconnect, after which OnReconnectCallback runs. Most Request methods stamp the
 * current guild battle id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild battle and guild chat socket. Screens open it under a key and close it under the same key;
/// it stays connected while any key is open. Replies and pushes are handed to the matching callback.
/// </summary>
public class UIAPISocketGvG : APISocket
{
	/// <summary>
	/// Each field is read only when a reply arrives, not at registration, so a screen may set,
	/// replace or null it at any time; a null field drops that reply.
	/// </summary>
	public Action<APISocketCallbackGvGInfo> OnReceiveInfoCallback;
	public Action<APISocketErrorParam> OnReceiveInfoErrorCallback;
	public Action<APISocketCallbackGvGAttack> OnReceiveAttackCallback;
	public Action<APISocketErrorParam> OnReceiveAttackErrorCallback;
	public Action<APISocketCallbackGvGGBPRecovery> OnReceiveGBPRecoveryCallback;
	public Action<APISocketErrorParam> OnReceiveGBPRecoveryErrorCallback;
	public Action<APISocketCallbackGvGJoin> OnReceiveJoinCallback;
	public Action<APISocketCallbackGvGLiveList> OnReceiveLiveListCallback;
	public Action<APISocketCallbackGvGAbilityList> OnReceiveAbilityListCallback;
	public Action<APISocketErrorParam> OnReceiveAbilityListErrorCallback;
	public Action<APISocketCallbackGvGRevengeList> OnReceiveRevengeListCallback;
	public Action<APISocketErrorParam> OnReceiveRevengeListErrorCallback;
	public Action<APISocketCallbackGuildChatList> OnSuccessChatListCallback;
	public Action<APISocketErrorParam> OnErrorChatListCallback;
	public Action<APISocketCallbackGuildChat> OnReceiveChatCallback;
	public Action<APISocketErrorParam> OnErrorChatCallback;
	public Action<APISocketCallbackGuildChatDel> OnReceiveChatDelCallback;
	public Action OnReconnectCallback;

	/// <summary>
	/// Connect never adds a key twice, so a single Disconnect releases a key however often it was
	/// connected.
	/// </summary>
	private List<string> openKeys = new List<string>();

	/// <summary>
	/// True while Reconnect runs, so a close during that attempt does not start a second one.
	/// </summary>
	private bool reconnecting;

	public Coroutine Connect(string key)
	{
		if (!this.openKeys.Contains(key))
		{
			this.openKeys.Add(key);
		}
		// The key stays recorded even when the coroutine ends without connecting, as when no
		// socket URL can be fetched.
		return RsUtil.StartCoroutineSafe(this, this.ConnectGvG());
	}

	public void Disconnect(string key)
	{
		// Removing an unknown key changes nothing, yet the socket is still closed if no key is
		// left.
		this.openKeys.Remove(key);
		if (this.openKeys.Count == 0)
		{
			// With the count at zero, OnClose sees no open key and does not reconnect.
			base.Close();
		}
	}

	private IEnumerator ConnectGvG()
	{
		if (base.IsConnected)
		{
			yield break;
		}
		// The socket address comes from the server once; uWsUrl keeps it on masterDataManager.
		if (masterDataManager.Instance.WsUrl == null)
		{
			yield return APIAgent.Instance.AccessHidden<uWsUrl>(new APIRequestSystemWSConnectionUrl(), delegate(uWsUrl res)
			{
			}, delegate(APIError err)
			{
			});
			// A failed URL request ends the coroutine unconnected, with no error passed back to
			// the caller.
			if (masterDataManager.Instance.WsUrl == null)
			{
				yield break;
			}
		}
		base.ConnectionUrl = masterDataManager.Instance.WsUrl.url;
		// Runs on each fresh connect; Reconnect calls base.Connect directly and relies on the
		// entries made here.
		this.EntryCallbacks();
		yield return base.Connect();
	}

	private void EntryCallbacks()
	{
		// The close handler keeps the entries across a disconnect and reconnects while a key is open.
		base.SetClose(this.OnClose);
		this.Entry<APISocketCallbackGvGInfo>(APISocketId.REQUEST_ID.GVG_INFO, () => this.OnReceiveInfoCallback, () => this.OnReceiveInfoErrorCallback);
		this.Entry<APISocketCallbackGvGAttack>(APISocketId.REQUEST_ID.GVG_ATTACK, () => this.OnReceiveAttackCallback, () => this.OnReceiveAttackErrorCallback);
		this.Entry<APISocketCallbackGvGGBPRecovery>(APISocketId.REQUEST_ID.GVG_GBP_RECOVERY, () => this.OnReceiveGBPRecoveryCallback, () => this.OnReceiveGBPRecoveryErrorCallback);
		// Join, live list and chat deletion register no error handler, so their errors reach no
		// callback of this class.
		this.Entry<APISocketCallbackGvGJoin>(APISocketId.REQUEST_ID.GVG_JOIN, () => this.OnReceiveJoinCallback, null);
		this.Entry<APISocketCallbackGvGLiveList>(APISocketId.REQUEST_ID.GVG_LIVE_LIST, () => this.OnReceiveLiveListCallback, null);
		this.Entry<APISocketCallbackGvGAbilityList>(APISocketId.REQUEST_ID.GVG_ABILITY_LIST, () => this.OnReceiveAbilityListCallback, () => this.OnReceiveAbilityListErrorCallback);
		this.Entry<APISocketCallbackGvGRevengeList>(APISocketId.REQUEST_ID.GVG_REVENGE_LIST, () => this.OnReceiveRevengeListCallback, () => this.OnReceiveRevengeListErrorCallback);
		this.Entry<APISocketCallbackGuildChatList>(APISocketId.REQUEST_ID.GUILD_CHAT_LIST, () => this.OnSuccessChatListCallback, () => this.OnErrorChatListCallback);
		base.Entry(APISocketId.REQUEST_ID.GUILD_CHAT, delegate(object o)
		{
			// A message that arrives while the chat tab is closed counts as unread.
			if (!RsSingleton<ChatManager>.Instance.IsOpenChatDialog)
			{
				// The count is raised before OnReceiveChatCallback runs, so a listener reading it
				// already sees this message counted.
				RsSingleton<ChatManager>.Instance.ChatUnreadCnt++;
			}
			Call(this.OnReceiveChatCallback, o as APISocketCallbackGuildChat);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnErrorChatCallback, e);
		});
		this.Entry<APISocketCallbackGuildChatDel>(APISocketId.REQUEST_ID.GUILD_CHAT_DEL, () => this.OnReceiveChatDelCallback, null);
	}

	/// <summary>
	/// Hands a reply to the callback (and an error to the error callback) set at the time it arrives.
	/// </summary>
	private void Entry<T>(APISocketId.REQUEST_ID id, Func<Action<T>> callback, Func<Action<APISocketErrorParam>> error) where T : class
	{
		base.Entry(id, delegate(object o)
		{
			// A payload that is not a T reaches the callback as null.
			Call(callback(), o as T);
		}, error == null ? null : (APISocket.APISocketCallbackError)delegate(APISocketErrorParam e)
		{
			Call(error(), e);
		});
	}

	private static void Call<T>(Action<T> callback, T value)
	{
		if (callback != null)
		{
			callback(value);
		}
	}

	private void OnClose()
	{
		// No open key means Disconnect asked for the close; a running reconnect already covers
		// this one.
		if (this.openKeys.Count == 0 || this.reconnecting)
		{
			return;
		}
		RsUtil.StartCoroutineSafe(this, this.Reconnect());
	}

	private IEnumerator Reconnect()
	{
		this.reconnecting = true;
		yield return base.Connect();
		this.reconnecting = false;
		// reconnecting is cleared first, so a later close can start a new attempt; a failed
		// reconnect leaves OnReconnectCallback uncalled.
		if (base.IsConnected && this.OnReconnectCallback != null)
		{
			this.OnReconnectCallback();
		}
	}

	/// <summary>
	/// Tells the chat listeners that the unread count changed, without a message.
	/// </summary>
	public void OnReceiveChat()
	{
		// Listeners get a null message from this call and must handle it.
		Call(this.OnReceiveChatCallback, null);
	}

	private int GuildbattleId
	{
		get
		{
			uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
			// Gives 0 when there is no entry info or it lacks battle data; the requests then go
			// out with id 0.
			return (entry != null && entry.guildbattleData != null) ? entry.guildbattleData.guildbattleId : 0;
		}
	}

	public void RequestInfo()
	{
		base.Send(APISocketId.REQUEST_ID.GVG_INFO, new APISocketParameterGvGInfo { guildbattleId = this.GuildbattleId });
	}

	public void RequestAttackEnemy(int targetUserId, int abilityId, int revengeHistoryId)
	{
		base.Send(APISocketId.REQUEST_ID.GVG_ATTACK, new APISocketParameterGvGAttack { guildbattleId = this.GuildbattleId, abilityId = abilityId, targetUserId = targetUserId, revengeHistoryId = revengeHistoryId });
	}

	public void RequestGBPRecovery()
	{
		// Unlike the other GvG requests, this one carries no guild battle id.
		base.Send(APISocketId.REQUEST_ID.GVG_GBP_RECOVERY, new APISocketParameterGvGGBPRecovery());
	}

	public void RequestAbilityList()
	{
		base.Send(APISocketId.REQUEST_ID.GVG_ABILITY_LIST, new APISocketParameterGvGAbilityList { guildbattleId = this.GuildbattleId });
	}

	public void RequestRevengeList()
	{
		base.Send(APISocketId.REQUEST_ID.GVG_REVENGE_LIST, new APISocketParameterGvGRevengeList { guildbattleId = this.GuildbattleId });
	}

	public void RequestLiveList(APISocketParameterGvGLiveList.HistoryType historyType)
	{
		base.Send(APISocketId.REQUEST_ID.GVG_LIVE_LIST, new APISocketParameterGvGLiveList { guildbattleId = this.GuildbattleId, historyType = historyType });
	}

	public void RequestChatList(int teamBbsId, int limit, int type, bool _hidden)
	{
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT_LIST, new APISocketParameterGuildChatList { teamBbsId = teamBbsId, limit = limit, type = type }, 1, _hidden);
	}

	public void RequestChat(string comment)
	{
		// messageType 1 marks a text message carried in comment.
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT, new APISocketParameterGuildChat { messageType = 1, comment = comment });
	}

	public void RequestChatStamp(int chatStampId)
	{
		// messageType 2 marks a stamp; its id travels as a decimal string, so stamp 12 is sent as
		// the comment "12".
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT, new APISocketParameterGuildChat { messageType = 2, comment = chatStampId.ToString() });
	}

	public void RequestChatDel(int teamBbsId)
	{
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT_DEL, new APISocketParameterGuildChatDel { teamBbsId = teamBbsId });
	}
}
