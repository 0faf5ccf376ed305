/*
 * Shows one world-chat thread: Init stores the thread record, clears old rows and loads page 1 of
 * its comments, and each successful load rebuilds every row. Sending a message or stamp and
 * deleting an own post all go through APIAgent and reload the page on success; failures only log
 * or do nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsTabWorldChat : MonoBehaviour
{
	private uCommunityBbs Bbs;

	public int ThreadId;

	public string ThreadName;

	[SerializeField]
	private UILabel LabelTitle;

	[SerializeField]
	private UILabel labelBbsCommentNum;

	[SerializeField]
	private UIScrollView Scroll_ChatList;

	[SerializeField]
	private UITable tableWorldChatItem;

	public Action OnClickBackCallback;

	public void Init(uCommunityBbs _bbs)
	{
		Bbs = _bbs;
		ThreadId = _bbs.communityBbsThreadId;
		ThreadName = _bbs.communityBbsName;
		LabelTitle.text = ThreadName;
		labelBbsCommentNum.text = _bbs.communityBbsResId.ToString("#,0");
		// Object.Destroy is deferred to the end of the frame, so the old rows are removed after
		// this call returns.
		foreach (Transform item in tableWorldChatItem.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		Reload();
	}

	private void OnClick_WorldCatBack()
	{
		if (OnClickBackCallback != null)
		{
			OnClickBackCallback();
		}
	}

	private void Reload()
	{
		APIRequestCommunityDetail request = new APIRequestCommunityDetail();
		request.threadId = ThreadId;
		request.page = 1;
		APIAgent.Instance.AccessHidden<uCommunityBbsInfo>(request, OnSuccess_ChatList, OnFailed_ChatList);
	}

	private void OnSuccess_ChatList(uCommunityBbsInfo res)
	{
		// Writes the latest update time and comment count back into the stored Bbs record and its
		// label.
		Bbs.updateTime = res.threadViewData.threadData.updateTime;
		Bbs.communityBbsResId = res.threadViewData.threadData.communityBbsResId;
		labelBbsCommentNum.text = Bbs.communityBbsResId.ToString("#,0");
		List<uCommunityBbsInfoComment> commentList = res.threadViewData.commentList;
		LogHelper.Log("=======掲示板詳細取得成功");
		LogHelper.Log("====掲示板詳細の数: " + commentList.Count);
		foreach (Transform item in tableWorldChatItem.transform)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
		// Rows are built from the last comment to the first, each tagged with the thread's
		// category; messageType 2 picks a stamp prefab, and the user's own comments get Self
		// prefabs with a delete button.
		for (int i = commentList.Count - 1; i >= 0; i--)
		{
			commentList[i].communityBbsCategory = Bbs.communityBbsCategory;
			string uiPrefab = null;
			if (commentList[i].userId == Neptune.OAuth.NpOAuth.Instance.UserId)
			{
				if (commentList[i].messageType == 2)
				{
					uiPrefab = "UIPartsChatItemSelfStamp";
				}
				else
				{
					uiPrefab = "UIPartsChatItemSelf";
				}
			}
			else if (commentList[i].messageType == 2)
			{
				uiPrefab = "UIPartsChatItemOtherStamp";
			}
			else
			{
				uiPrefab = "UIPartsChatItemOther";
			}
			UIPartsChatItem chatItem = RsGUIManager.CreateUI<UIPartsChatItem>(uiPrefab, tableWorldChatItem.gameObject);
			chatItem.WorldChatData = commentList[i];
			if (commentList[i].userId == Neptune.OAuth.NpOAuth.Instance.UserId)
			{
				// OnClickDeleteBtn is bound by name and receives the comment, so renaming it
				// breaks deletion.
				chatItem.Button_DeleteComment.CallbackOnClick.Add(new EventDelegate(this, "OnClickDeleteBtn", commentList[i]));
			}
		}
		// A spacer of height 30 at the highest depth is added after the rows, before the table is
		// laid out and the scroll view reset.
		UIWidget spacer = NGUITools.AddWidget<UIWidget>(tableWorldChatItem.gameObject, int.MaxValue);
		spacer.height = 30;
		tableWorldChatItem.Reposition();
		Scroll_ChatList.ResetPosition();
		RsGUIManager.HideBarrier();
	}

	private void OnFailed_ChatList(APIError e)
	{
		LogHelper.Log("======failed chat");
	}

	public void SendChatMessage(string _message)
	{
		LogHelper.Log("======send message");
		APIRequestCommunityWrite request = new APIRequestCommunityWrite();
		request.threadId = ThreadId;
		// Text is passed through CorrectStringForAPI and sent with messageType 1; stamps are sent
		// as their id string with messageType 2.
		request.comment = InputMessageController.CorrectStringForAPI(_message);
		request.messageType = 1;
		APIAgent.Instance.AccessHidden<uCommunityBbsWrite>(request, delegate
		{
			OnSuccess_SencChat();
		}, delegate
		{
			OnFailed_SencChat();
		});
	}

	public void SendChatStamp(ChatStampData _stamp)
	{
		APIRequestCommunityWrite request = new APIRequestCommunityWrite();
		request.threadId = ThreadId;
		request.comment = _stamp.chatStampId.ToString();
		request.messageType = 2;
		APIAgent.Instance.AccessHidden<uCommunityBbsWrite>(request, delegate
		{
			OnSuccess_SencChat();
		}, delegate
		{
			OnFailed_SencChat();
		});
	}

	private void OnSuccess_SencChat()
	{
		Reload();
	}

	private void OnFailed_SencChat()
	{
		LogHelper.Log("======chat on failed");
	}

	private void OnClickDeleteBtn(uCommunityBbsInfoComment info)
	{
		// The delete request is sent only when the dialog reports 1; it names the comment by res
		// id and thread id, and success reloads the page.
		UIDialogMsg.ShowDialog(string.Empty, "あなたの投稿を削除します\nよろしいですか？", UIDialog.CommandType.YesNo, delegate(int x)
		{
			if (x == 1)
			{
				APIRequestCommunityDelete request = new APIRequestCommunityDelete();
				request.resId = info.communityBbsResId;
				request.threadId = info.communityBbsThreadId;
				APIAgent.Instance.AccessHidden<uCommunityBbsDelete>(request, delegate
				{
					cbSuccessForCommunityDelete();
				}, delegate
				{
					cbErrorForCommunityDelete();
				});
			}
		});
	}

	private void cbSuccessForCommunityDelete()
	{
		Reload();
	}

	private void cbErrorForCommunityDelete()
	{
	}
}
