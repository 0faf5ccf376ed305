/*
 * Shows the guild chat as a table whose rows come from two lists: older posts fetched in pages of
 * 20 over the guild socket, and posts received live. InitCoroutine connects the socket, subscribes
 * the list, chat and delete callbacks, loads the first page and rebuilds the table at the newest
 * post. DestroyProcess removes those subscriptions and disconnects when the component is disabled
 * or destroyed. The table asks for rows by signed index, negative for fetched history and
 * non-negative for live posts, and scrolling near the top of the history fetches the next page.
 * Sends raise an input barrier that the matching socket callback lifts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Neptune.OAuth;
using UnityEngine;

public class UIPartsTabGuildChat : MonoBehaviour, UITableViewListener
{
	private const int MAX_CHAT_DATA_DISP = 50;

	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private GameObject Obj_GBat;

	[SerializeField]
	private UITableViewWrapper TableView;

	[SerializeField]
	private UIScrollView Scroll_MainList;

	[SerializeField]
	private UILabel Label_NoData;

	[SerializeField]
	private UIWidget ReactionWidget;

	public bool IsBattleMode;

	private bool ChatListReceived;

	public UIPartsTabChat TabChat;

	private Action<int> m_callback;

	private bool m_isOnMypage;

	private List<UIPartsChatItem> chatItemList = new List<UIPartsChatItem>();

	/// <summary>
	/// Fetched history, newest first: element 0 is the newest older post and the last element has
	/// id OldestBbsId. Table index -1 maps to element 0.
	/// </summary>
	private List<APISocketCallbackGuildChat> OldListForTableView = new List<APISocketCallbackGuildChat>(50);

	/// <summary>
	/// Posts that arrived live after opening, in arrival order; table index 0 maps to element 0.
	/// </summary>
	private List<APISocketCallbackGuildChat> NewListForTableView = new List<APISocketCallbackGuildChat>(50);

	private string m_dialogMsg = string.Empty;

	private Coroutine RequestListCoroutine;

	/// <summary>
	/// Smallest teamBbsId fetched so far, passed as the paging cursor; it stays 0 until the first
	/// page arrives, which marks the first load.
	/// </summary>
	private int OldestBbsId;

	/// <summary>
	/// Lowest table index requested so far; only passing below it can trigger a prefetch.
	/// </summary>
	private int CalledMinimumIndex;

	/// <summary>
	/// Set once a page comes back with fewer than 20 posts or none; after that RequestMoreList does
	/// nothing.
	/// </summary>
	private bool NoMoreOlderData;

	public void Init(bool _isBattleMode = false)
	{
		IsBattleMode = _isBattleMode;
		RsUtil.StartCoroutineSafe(this, InitCoroutine());
	}

	public IEnumerator InitCoroutine()
	{
		Obj_GBat.gameObject.SetActive(false);
		// Without team data the socket is never connected and no callbacks are subscribed, so the
		// code below only shows the no-guild text.
		if (masterDataManager.Instance.UserTeamInfoSimple == null || masterDataManager.Instance.UserTeamInfoSimple.teamData == null)
		{
			yield return null;
		}
		else
		{
			yield return RsSingleton<UIAPISocketGvG>.Instance.Connect("TabChat");
			if (!RsSingleton<UIAPISocketGvG>.Instance.IsConnected)
			{
				UIDialogMsg.ShowDialog(string.Empty, "接続できませんでした", UIDialog.CommandType.OK, delegate
				{
				});
				yield break;
			}
			RsSingleton<ChatManager>.Instance.IsOpenChatDialog = true;
			RsSingleton<UIAPISocketGvG>.Instance.OnSuccessChatListCallback += OnReceiveChatList;
			RsSingleton<UIAPISocketGvG>.Instance.OnErrorChatListCallback += OnErrorChatList;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatCallback += OnReceiveChat;
			RsSingleton<UIAPISocketGvG>.Instance.OnErrorChatCallback += OnErrorChat;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatDelCallback += OnReceiveChatDel;
			// Waits for the first page, so OldListForTableView is filled before the empty check
			// below.
			yield return RequestMoreList();
			APIRequestUserNewsCountInfo request = new APIRequestUserNewsCountInfo();
			yield return APIAgent.Instance.AccessHidden<uUserNewsCountInfo>(request, delegate(uUserNewsCountInfo res)
			{
				UIFaceFooter.Instance.ReloadPocoSystem();
				UIPartsPocoSystem.PocoInstanceInit();
			}, delegate
			{
			});
		}
		// Label choice in order: no team data, then no fetched posts, then the battle banner when
		// the guild battle status has BbsReward set.
		if (masterDataManager.Instance.UserTeamInfoSimple == null || masterDataManager.Instance.UserTeamInfoSimple.teamData == null)
		{
			if ((bool)Label_NoData)
			{
				Label_NoData.gameObject.SetActive(true);
				Label_NoData.text = "ギルドチャットはギルドに所属すると\n利用できるようになります";
			}
		}
		else if (OldListForTableView == null || OldListForTableView.Count == 0)
		{
			if ((bool)Label_NoData)
			{
				Label_NoData.gameObject.SetActive(true);
				Label_NoData.text = "まだ書き込みがありません";
			}
		}
		else if (UIScreenGuildBattle.GvgStatus != null && UIScreenGuildBattle.GvgStatus.BbsReward)
		{
			ShowGBatBanner();
		}
		// Opening the tab clears the unread count.
		RsSingleton<ChatManager>.Instance.ChatUnreadCnt = 0;
		RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChat();
		TableView.Listener = this;
		// Turning the widget off and back on re-runs its enable handling, as DelayUpdateReaction
		// does again a frame later.
		ReactionWidget.gameObject.SetActive(false);
		ReactionWidget.gameObject.SetActive(true);
		yield return RsUtil.StartCoroutineSafe(this, RepositionToRecentry());
		canvas.CanvasIn();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public void HideChatParts()
	{
		RsUtil.StartCoroutineSafe(this, HideCoroutine());
	}

	private IEnumerator HideCoroutine()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		canvas.CanvasOut();
	}

	/// <summary>
	/// Both Unity events run the same teardown; removing a handler that is not subscribed has no
	/// effect on a C# event, so running it twice changes nothing. Re-enabling does not resubscribe;
	/// Init has to run again.
	/// </summary>
	private void OnDisable()
	{
		DestroyProcess();
	}

	private void OnDestroy()
	{
		DestroyProcess();
	}

	private void DestroyProcess()
	{
		if (RsSingleton<ChatManager>.Instance != null)
		{
			RsSingleton<ChatManager>.Instance.IsOpenChatDialog = false;
		}
		if (RsSingleton<UIAPISocketGvG>.Instance != null)
		{
			RsSingleton<UIAPISocketGvG>.Instance.OnSuccessChatListCallback -= OnReceiveChatList;
			RsSingleton<UIAPISocketGvG>.Instance.OnErrorChatListCallback -= OnErrorChatList;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatCallback -= OnReceiveChat;
			RsSingleton<UIAPISocketGvG>.Instance.OnErrorChatCallback -= OnErrorChat;
			RsSingleton<UIAPISocketGvG>.Instance.OnReceiveChatDelCallback -= OnReceiveChatDel;
		}
		if (RsSingleton<UIAPISocketGvG>.Instance != null)
		{
			RsSingleton<UIAPISocketGvG>.Instance.Disconnect("TabChat");
		}
	}

	private void ShowGBatBanner()
	{
		if ((bool)Obj_GBat)
		{
			Obj_GBat.SetActive(true);
		}
	}

	private void HideGBatBanner()
	{
		if ((bool)Obj_GBat && Obj_GBat.activeSelf)
		{
			Obj_GBat.SetActive(false);
		}
	}

	/// <summary>
	/// Starts one page request unless history is exhausted, a request is already running, or more
	/// than 1000 older posts are held. In those cases it returns null, which a coroutine yielding
	/// on it treats as a one-frame wait.
	/// </summary>
	private Coroutine RequestMoreList(bool _hidden = false)
	{
		if (NoMoreOlderData)
		{
			return null;
		}
		if (RequestListCoroutine != null)
		{
			return null;
		}
		if (OldListForTableView.Count > 1000)
		{
			return null;
		}
		return RequestListCoroutine = RsUtil.StartCoroutineSafe(this, ChatListCoroutine(_hidden));
	}

	private IEnumerator ChatListCoroutine(bool _hidden = false)
	{
		ChatListReceived = false;
		// Passes OldestBbsId as the cursor and 20 as the page size; with OldestBbsId still 0 this
		// asks for the first page.
		RsSingleton<UIAPISocketGvG>.Instance.RequestChatList(OldestBbsId, 20, 1, _hidden);
		// Waits for OnReceiveChatList or OnErrorChatList to set the flag.
		while (!ChatListReceived)
		{
			yield return null;
		}
		// Cleared only after a reply or an error, so the in-flight guard in RequestMoreList holds
		// until then.
		RequestListCoroutine = null;
	}

	/// <summary>
	/// Counts rows from both lists; the history part is also given to the table as the negative
	/// TopNumberOfCell.
	/// </summary>
	public int NumberOfCell()
	{
		return OldListForTableView.Count + NewListForTableView.Count;
	}

	public GameObject CellForRowAtIndexPath(int index)
	{
		Debug.LogWarning("CellForRowAtIndexPath(" + index + ") old=" + OldListForTableView.Count + " new=" + NewListForTableView.Count, false);
		// Prefetch: when scrolling reaches a new lowest index within 10 rows of the oldest fetched
		// post, the next page is requested in hidden mode. Example: with 30 old posts, reaching
		// index -21 gives 21 > 20, so a request starts.
		if (index < CalledMinimumIndex)
		{
			CalledMinimumIndex = index;
			if (index * -1 > OldListForTableView.Count - 10)
			{
				RequestMoreList(true);
			}
		}
		APISocketCallbackGuildChat chatData = null;
		if (index < 0)
		{
			// Maps -1 to 0, -2 to 1 and so on, so index -3 reads OldListForTableView[2]; an index
			// past either list yields no row.
			index = index * -1 - 1;
			if (OldListForTableView.Count <= index)
			{
				return null;
			}
			chatData = OldListForTableView[index];
		}
		else
		{
			if (NewListForTableView.Count <= index)
			{
				return null;
			}
			chatData = NewListForTableView[index];
		}
		if (chatData == null)
		{
			return null;
		}
		// A new row object is built on every call; CellRemove destroys it when the table drops it.
		UIPartsChatItem chatItem = CreateParts(chatData);
		if (chatItem == null)
		{
			return null;
		}
		return chatItem.gameObject;
	}

	public void CellRemove(int index, GameObject obj)
	{
		UnityEngine.Object.Destroy(obj);
	}

	private void OnReceiveChatList(APISocketCallbackGuildChatList res)
	{
		ChatListReceived = true;
		// A short page means there is no more history; a full page of 20 keeps paging possible.
		if (res.teamBbsData == null || res.teamBbsData.Count < 20)
		{
			NoMoreOlderData = true;
		}
		if (res.teamBbsData != null && res.teamBbsData.Count != 0)
		{
			List<APISocketCallbackGuildChat> teamBbsData = res.teamBbsData;
			// Sorts descending by id, so element 0 is the newest and the last element the oldest
			// of the page.
			teamBbsData.Sort((APISocketCallbackGuildChat x, APISocketCallbackGuildChat y) => y.teamBbsId - x.teamBbsId);
			// A page is appended only when its newest id is below OldestBbsId, so all of it is
			// older, or on the first load; other replies are dropped and the list stays
			// descending. Example: holding oldest id 500, a page of ids 499 down to 480 is
			// appended and OldestBbsId becomes 480.
			if (teamBbsData[0].teamBbsId < OldestBbsId || OldestBbsId == 0)
			{
				OldestBbsId = teamBbsData[teamBbsData.Count - 1].teamBbsId;
				OldListForTableView.AddRange(teamBbsData);
				TableView.TopNumberOfCell = OldListForTableView.Count * -1;
			}
		}
	}

	private void OnErrorChatList(APISocketErrorParam err)
	{
		ChatListReceived = true;
	}

	private void OnReceiveChat(APISocketCallbackGuildChat chatData)
	{
		LogHelper.Log("UIDialogGuildbattleChat.OnReceiveChat() " + chatData);
		// Taken before the add, so the check below asks whether the previous latest row was on
		// screen.
		int latestIndex = LatestIndex;
		if (chatData != null)
		{
			AddItem(chatData);
			// The user's own post confirms a send: the barrier from SendChatMessage or
			// SendChatStamp is lifted and the view is rebuilt at the newest row. Posts from others
			// move the view only when the previous latest row was visible, so scrolling back
			// through older posts is not disturbed.
			if (chatData.userId == NpOAuth.Instance.UserId)
			{
				RsGUIManager.HideBarrier();
				bool isReward = false;
				isReward = chatData.isReward;
				// A reward post sets item 21 from gItemLife, shows the reward notice, hides the
				// battle banner and calls RefreshElixerNum.
				if (isReward)
				{
					masterDataManager.Instance.SetUserItemLife(21, chatData.gItemLife);
					UIDialogNotice noticeDialog = RsGUIManager.ReqDialog<UIDialogNotice>("UIDialogNotice");
					string head = masterDataManager.Instance.MessageForKey("GUILDBATTLE_CHAT_REWARD_HEAD");
					string main = masterDataManager.Instance.MessageForKey("GUILDBATTLE_CHAT_REWARD_MAIN");
					string sub = masterDataManager.Instance.MessageForKey("GUILDBATTLE_CHAT_REWARD_SUB");
					noticeDialog.BootMix(head, main, sub, delegate
					{
					});
					HideGBatBanner();
					UIScreenGuildBattle.RefreshElixerNum();
				}
				RsUtil.StartCoroutineSafe(this, RepositionToRecentry());
			}
			else if (TableView.IsDisplayedIndex(latestIndex))
			{
				StartCoroutine(DelayReposition());
			}
		}
	}

	/// <summary>
	/// Resets the scroll view on each of the next two frames rather than in the frame the post was
	/// added.
	/// </summary>
	private IEnumerator DelayReposition()
	{
		yield return null;
		Scroll_MainList.ResetPosition();
		yield return null;
		Scroll_MainList.ResetPosition();
	}

	private void OnErrorChat(APISocketErrorParam error)
	{
		LogHelper.Log("UIDialogGuildbattleChat.OnErrorChat() error = " + error);
		RsGUIManager.HideBarrier();
		// A null error only lifts the barrier; otherwise the server message is shown, or a fixed
		// fallback text when that message is empty.
		if (error != null)
		{
			LogHelper.Log("UIDialogGuildbattleChat.OnErrorChat() " + error.errorMessage);
			string message = error.errorMessage;
			if (string.IsNullOrEmpty(message))
			{
				message = "送信に失敗しました";
			}
			UIDialogMsg.ShowDialog(string.Empty, message);
		}
	}

	private void AddItem(APISocketCallbackGuildChat chatData)
	{
		// Duplicates are found by teamBbsId among live posts only; a post that also sits in the
		// fetched history is still added.
		if (NewListForTableView.Find((APISocketCallbackGuildChat x) => x.teamBbsId == chatData.teamBbsId) == null)
		{
			if ((bool)Label_NoData)
			{
				Label_NoData.gameObject.SetActive(false);
			}
			NewListForTableView.Add(chatData);
		}
	}

	private UIPartsChatItem CreateParts(APISocketCallbackGuildChat chatData)
	{
		UIPartsChatItem chatItem = null;
		// Prefab choice: messageType 3 has one prefab for everyone; the user's own posts get Self
		// prefabs with a delete button, others get Other prefabs, and any type other than 1 is
		// shown as a stamp.
		if (chatData.messageType == 3)
		{
			chatItem = RsGUIManager.CreateUI<UIPartsChatItem>("UIPartsChatItemJoinGuild");
			chatItem.GuildChatData = chatData;
		}
		else if (chatData.userId == NpOAuth.Instance.UserId)
		{
			if (chatData.messageType == 1)
			{
				chatItem = RsGUIManager.CreateUI<UIPartsChatItem>("UIPartsChatItemSelf");
				chatItem.GuildChatData = chatData;
				// The delete button calls SendChatDel by name with the post id, so renaming that
				// method breaks deletion.
				chatItem.Button_DeleteComment.CallbackOnClick.Add(new EventDelegate(this, "SendChatDel", chatData.teamBbsId));
			}
			else
			{
				chatItem = RsGUIManager.CreateUI<UIPartsChatItem>("UIPartsChatItemSelfStamp");
				chatItem.GuildChatData = chatData;
				chatItem.Button_DeleteComment.CallbackOnClick.Add(new EventDelegate(this, "SendChatDel", chatData.teamBbsId));
			}
		}
		else if (chatData.messageType == 1)
		{
			chatItem = RsGUIManager.CreateUI<UIPartsChatItem>("UIPartsChatItemOther");
			chatItem.GuildChatData = chatData;
		}
		else
		{
			chatItem = RsGUIManager.CreateUI<UIPartsChatItem>("UIPartsChatItemOtherStamp");
			chatItem.GuildChatData = chatData;
		}
		return chatItem;
	}

	/// <summary>
	/// Table index of the newest row: the last live post, else -1 for the newest fetched post, else
	/// 0 when both lists are empty. Example: with 3 live posts it is 2.
	/// </summary>
	private int LatestIndex
	{
		get
		{
			if (NewListForTableView.Count > 0)
			{
				return NewListForTableView.Count - 1;
			}
			if (OldListForTableView.Count > 0)
			{
				return -1;
			}
			return 0;
		}
	}

	private IEnumerator RepositionToRecentry()
	{
		int _startIndex = 0;
		if (NewListForTableView != null && NewListForTableView.Count > 0)
		{
			_startIndex = NewListForTableView.Count - 1;
		}
		else if (OldListForTableView != null && OldListForTableView.Count > 0)
		{
			_startIndex = -1;
		}
		// Anchors the rebuild on the newest row, the same choice LatestIndex makes.
		TableView.RebuildFixed(_startIndex, -12);
		RsUtil.StartCoroutineSafe(this, DelayUpdateReaction());
		yield break;
	}

	/// <summary>
	/// With reposition set it moves by delta, clamps to bounds and returns 0. Otherwise it moves by
	/// delta and returns it, unless the reaction widget is taller than the table bounds, when
	/// nothing moves and 0 is returned. Every path refreshes the reaction widget a frame later.
	/// </summary>
	public float RePosition(float delta, bool reposition = false)
	{
		if (reposition)
		{
			if (delta != 0f)
			{
				Vector3 move = new Vector3(0f, delta, 0f);
				Scroll_MainList.MoveRelative(move);
			}
			Scroll_MainList.RestrictWithinBounds(instant: true);
			RsUtil.StartCoroutineSafe(this, DelayUpdateReaction());
			return 0f;
		}
		Bounds tableBounds = TableView.GetBounds();
		Bounds reactionBounds = NGUIMath.CalculateRelativeWidgetBounds(ReactionWidget.transform);
		if (reactionBounds.size.y > tableBounds.size.y)
		{
			RsUtil.StartCoroutineSafe(this, DelayUpdateReaction());
			return 0f;
		}
		Vector3 offset = new Vector3(0f, delta, 0f);
		Scroll_MainList.MoveRelative(offset);
		RsUtil.StartCoroutineSafe(this, DelayUpdateReaction());
		return delta;
	}

	/// <summary>
	/// Waits one frame, then toggles the reaction widget off and on.
	/// </summary>
	private IEnumerator DelayUpdateReaction()
	{
		yield return null;
		ReactionWidget.gameObject.SetActive(false);
		ReactionWidget.gameObject.SetActive(true);
	}

	/// <summary>
	/// The barrier stays up until OnReceiveChat sees the user's own post or OnErrorChat runs.
	/// </summary>
	public void SendChatMessage(string _message)
	{
		RsGUIManager.ShowBarrier();
		RsSingleton<UIAPISocketGvG>.Instance.RequestChat(_message);
	}

	public void SendChatStamp(ChatStampData _stamp)
	{
		RsGUIManager.ShowBarrier();
		RsSingleton<UIAPISocketGvG>.Instance.RequestChatStamp(_stamp.chatStampId);
	}

	/// <summary>
	/// OnReceiveChatDel lifts the barrier whatever the result.
	/// </summary>
	public void SendChatDel(int teamBbsId)
	{
		RsSingleton<UIAPISocketGvG>.Instance.RequestChatDel(teamBbsId);
		RsGUIManager.ShowBarrier();
	}

	private void OnReceiveChatDel(APISocketCallbackGuildChatDel chatDelData)
	{
		// Only result 1 removes anything; the post is looked up among live posts first, then in
		// history, where TopNumberOfCell must shrink with the list.
		if (chatDelData.result == 1)
		{
			bool removed = false;
			APISocketCallbackGuildChat chatData = NewListForTableView.Find((APISocketCallbackGuildChat x) => x.teamBbsId == chatDelData.teamBbsId);
			if (chatData != null)
			{
				removed = NewListForTableView.Remove(chatData);
			}
			if (!removed)
			{
				chatData = OldListForTableView.Find((APISocketCallbackGuildChat x) => x.teamBbsId == chatDelData.teamBbsId);
				if (chatData != null)
				{
					removed = OldListForTableView.Remove(chatData);
					TableView.TopNumberOfCell = OldListForTableView.Count * -1;
				}
			}
			// The barrier from SendChatDel is lifted in DeleteAnim, or here when nothing is
			// removed.
			if (removed)
			{
				RsUtil.StartCoroutineSafe(this, DeleteAnim());
			}
			else
			{
				RsGUIManager.HideBarrier();
			}
		}
		else
		{
			RsGUIManager.HideBarrier();
		}
	}

	private IEnumerator DeleteAnim()
	{
		// Rebuilds from the current index, unlike RepositionToRecentry, which anchors on the
		// newest row.
		TableView.RebuildFixedFromCurrentIndex();
		RsGUIManager.HideBarrier();
		yield break;
	}

	/// <summary>
	/// Requests team info and user status in one batch; both callbacks are empty, and
	/// co_CheckTeamData reads masterDataManager afterwards.
	/// </summary>
	public IEnumerator ReloadTeamInfo()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();
		requestList.Add(new APIRequestTeamInfo());
		requestList.Add(new APIRequestUserStatus());
		yield return APIAgent.Instance.Access<uTeamInfo>(requestList, delegate
		{
		}, delegate
		{
		});
	}

	private void OnClick_PushSendCommentEdit()
	{
		RsUtil.StartCoroutineSafe(this, co_PushSet());
	}

	/// <summary>
	/// An empty m_dialogMsg after the check opens the push-send dialog; otherwise the message is
	/// shown with m_callback passed as the dialog callback.
	/// </summary>
	private IEnumerator co_PushSet()
	{
		yield return RsUtil.StartCoroutineSafe(this, co_CheckTeamData());
		if (m_dialogMsg != string.Empty)
		{
			UIDialogMsg.ShowDialog(string.Empty, m_dialogMsg, UIDialog.CommandType.OK, m_callback, _reload: false, UIScreen.Tag.Impotant);
		}
		else
		{
			UIDialogGuildPushSend _dialog = RsGUIManager.ReqDialog<UIDialogGuildPushSend>("Guild/UIDialogGuildPushSend");
			_dialog.TeamInfo = masterDataManager.Instance.UserTeamInfo;
			_dialog.TabChat = TabChat;
		}
	}

	/// <summary>
	/// Fills m_dialogMsg and m_callback for co_PushSet: both are cleared, then set when the
	/// reloaded status has team id 0 or no team info is held. Each check requires m_dialogMsg to be
	/// still empty, so the first match wins.
	/// </summary>
	private IEnumerator co_CheckTeamData()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield return RsUtil.StartCoroutineSafe(this, ReloadTeamInfo());
		m_dialogMsg = string.Empty;
		m_callback = null;
		int _userId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		int _teamId = masterDataManager.Instance.UserStatus.playerInfo.teamId;
		uTeamInfo _userTeamInfo = masterDataManager.Instance.UserTeamInfo;
		// The callbacks read this when they run: on my-page they close the tab content, elsewhere
		// they switch to my-page.
		m_isOnMypage = RsGUIManager.currentScreen2.name == "UIScreenMyPage";
		// Set on every check, whether or not a message follows.
		UISupporter.cb_OkAct = delegate
		{
			masterDataManager.guildWork.IsBackMypage = true;
			if (m_isOnMypage)
			{
				LogHelper.Log("dev_log @@@@@ AAA");
				TabChat.DeactivateContent();
			}
			else
			{
				UISupporter.ReqScreenMyPage();
			}
		};
		if (m_dialogMsg == string.Empty && _teamId == 0)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = delegate
			{
				masterDataManager.guildWork.IsBackMypage = true;
				if (m_isOnMypage)
				{
					LogHelper.Log("dev_log @@@@@ AAA");
					TabChat.DeactivateContent();
				}
				else
				{
					UISupporter.ReqScreenMyPage();
				}
			};
		}
		if (m_dialogMsg == string.Empty && masterDataManager.Instance.UserTeamInfo == null)
		{
			m_dialogMsg = "ギルドに所属していません\nホーム画面へ戻ります";
			m_callback = delegate
			{
				masterDataManager.guildWork.IsBackMypage = true;
				if (m_isOnMypage)
				{
					LogHelper.Log("dev_log @@@@@ BBB");
					TabChat.DeactivateContent();
				}
				else
				{
					UISupporter.ReqScreenMyPage();
				}
			};
		}
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}
}
