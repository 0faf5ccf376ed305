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

	private List<string> openKeys = new List<string>();

	private bool reconnecting;

	public Coroutine Connect(string key)
	{
		if (!this.openKeys.Contains(key))
		{
			this.openKeys.Add(key);
		}
		return RsUtil.StartCoroutineSafe(this, this.ConnectGvG());
	}

	public void Disconnect(string key)
	{
		this.openKeys.Remove(key);
		if (this.openKeys.Count == 0)
		{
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
			if (masterDataManager.Instance.WsUrl == null)
			{
				yield break;
			}
		}
		base.ConnectionUrl = masterDataManager.Instance.WsUrl.url;
		this.EntryCallbacks();
		yield return base.Connect();
	}

	private void EntryCallbacks()
	{
		// The close handler keeps the entries across a disconnect and reconnects while a key is open.
		base.SetClose(this.OnClose);
		base.Entry(APISocketId.REQUEST_ID.GVG_INFO, delegate(object o)
		{
			Call(this.OnReceiveInfoCallback, o as APISocketCallbackGvGInfo);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnReceiveInfoErrorCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GVG_ATTACK, delegate(object o)
		{
			Call(this.OnReceiveAttackCallback, o as APISocketCallbackGvGAttack);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnReceiveAttackErrorCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GVG_GBP_RECOVERY, delegate(object o)
		{
			Call(this.OnReceiveGBPRecoveryCallback, o as APISocketCallbackGvGGBPRecovery);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnReceiveGBPRecoveryErrorCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GVG_JOIN, delegate(object o)
		{
			Call(this.OnReceiveJoinCallback, o as APISocketCallbackGvGJoin);
		}, (APISocket.APISocketCallbackError)null);
		base.Entry(APISocketId.REQUEST_ID.GVG_LIVE_LIST, delegate(object o)
		{
			Call(this.OnReceiveLiveListCallback, o as APISocketCallbackGvGLiveList);
		}, (APISocket.APISocketCallbackError)null);
		base.Entry(APISocketId.REQUEST_ID.GVG_ABILITY_LIST, delegate(object o)
		{
			Call(this.OnReceiveAbilityListCallback, o as APISocketCallbackGvGAbilityList);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnReceiveAbilityListErrorCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GVG_REVENGE_LIST, delegate(object o)
		{
			Call(this.OnReceiveRevengeListCallback, o as APISocketCallbackGvGRevengeList);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnReceiveRevengeListErrorCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GUILD_CHAT_LIST, delegate(object o)
		{
			Call(this.OnSuccessChatListCallback, o as APISocketCallbackGuildChatList);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnErrorChatListCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GUILD_CHAT, delegate(object o)
		{
			// A message that arrives while the chat tab is closed counts as unread.
			if (!RsSingleton<ChatManager>.Instance.IsOpenChatDialog)
			{
				RsSingleton<ChatManager>.Instance.ChatUnreadCnt++;
			}
			Call(this.OnReceiveChatCallback, o as APISocketCallbackGuildChat);
		}, delegate(APISocketErrorParam e)
		{
			Call(this.OnErrorChatCallback, e);
		});
		base.Entry(APISocketId.REQUEST_ID.GUILD_CHAT_DEL, delegate(object o)
		{
			Call(this.OnReceiveChatDelCallback, o as APISocketCallbackGuildChatDel);
		}, (APISocket.APISocketCallbackError)null);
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
		Call(this.OnReceiveChatCallback, null);
	}

	private int GuildbattleId
	{
		get
		{
			uGuildbattleEntryInfo entry = masterDataManager.Instance.UserGuildbattleEntryInfo;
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
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT, new APISocketParameterGuildChat { messageType = 1, comment = comment });
	}

	public void RequestChatStamp(int chatStampId)
	{
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT, new APISocketParameterGuildChat { messageType = 2, comment = chatStampId.ToString() });
	}

	public void RequestChatDel(int teamBbsId)
	{
		base.Send(APISocketId.REQUEST_ID.GUILD_CHAT_DEL, new APISocketParameterGuildChatDel { teamBbsId = teamBbsId });
	}
}
