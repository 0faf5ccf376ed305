/*
 * Runs a social drawer with three message tabs: user board, yells and raid boss defeats.
 * SetListParts hides the transitions, assigns the three message types and loads the first tab. A
 * tab's list is fetched once and cached from masterDataManager.Instance.UserSocialMessageList on
 * success. CreateList then rebuilds the rows in a coroutine, and later visits to that tab reuse
 * the cache. SetTab opens the drawer, or closes it and returns to the first tab.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIPartsSocialDrawerFootContents : MonoBehaviour
{
	[SerializeField]
	private UITransition transitionTabYell;

	[SerializeField]
	private UITransition transitionTabDefeet;

	[SerializeField]
	private UITransition transitionBG;

	private uSocialMessageList _messageListUserBbs;

	private uSocialMessageList _messageListYell;

	private uSocialMessageList _messageListRaidbossDefeat;

	[SerializeField]
	private UITable Table_MessageList;

	[SerializeField]
	private UILabel Label_EmptyMessage;

	[SerializeField]
	private UIScrollView scrollView;

	private uSocialMessageItem.MessageType currentMessageType;

	private uSocialMessageItem.MessageType leftMessageType;

	private uSocialMessageItem.MessageType centerMessageType;

	private uSocialMessageItem.MessageType rightMessageType;

	[SerializeField]
	private UICompositeToggle toggleTab;

	[SerializeField]
	private UICompositeToggle toggleShowToggle;

	public UILabel labelParentMsgName;

	public UILabel labelParentMsgContents;

	public void SetListParts()
	{
		this.transitionTabYell.Hide(false);
		this.transitionTabDefeet.Hide(false);
		this.transitionBG.Hide(false);
		// Enum fields start at 0, so OR-ing in one type leaves exactly that type. The equality
		// checks in CreateListCoroutine and OnChange_TabValue rely on each field holding a single
		// value.
		this.leftMessageType |= uSocialMessageItem.MessageType.USER_BBS;
		this.centerMessageType |= uSocialMessageItem.MessageType.BIT_YELL;
		this.rightMessageType |= uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT;
		this.currentMessageType = this.leftMessageType;
		this.ApiAccess_MessageList(this.currentMessageType);
	}

	public void SetTab(bool _isOpen)
	{
		if (_isOpen)
		{
			this.transitionTabYell.Show(true);
			this.transitionTabDefeet.Show(true);
			this.transitionBG.Show(true);
			this.toggleShowToggle.booleanValue = true;
		}
		else
		{
			// Closing resets the tab index and goes through Onclick_MsgTab, which clears the list
			// and rebuilds or fetches the board tab.
			this.toggleTab.indexValue = 0;
			this.transitionTabYell.Hide(true);
			this.transitionTabDefeet.Hide(true);
			this.transitionBG.Hide(true);
			this.Onclick_MsgTab();
			this.toggleShowToggle.booleanValue = false;
		}
	}

	private void ApiAccess_MessageList(uSocialMessageItem.MessageType _messageType)
	{
		APIAccessParameter accessParam = new APIAccessParameter();
		accessParam.m_nTargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
		accessParam.m_nMessageType = (int)_messageType;
		// Each request asks for at most 10 messages for the current player.
		accessParam.m_nListLimit = 10;
		// The same API call is made for every type. Only the success handler differs, and it
		// decides which cache field receives the shared UserSocialMessageList. Errors are ignored,
		// so the cache stays null and the next visit to that tab fetches again.
		if (_messageType == uSocialMessageItem.MessageType.USER_BBS)
		{
			APIAgent.Instance.AccessHiddenUserMessageList(accessParam, delegate(uSocialMessageList res)
			{
				this.OnSuccess_ApiMessageListUserBbs();
			}, delegate(APIError e)
			{
			});
		}
		else if (_messageType == uSocialMessageItem.MessageType.BIT_YELL)
		{
			APIAgent.Instance.AccessHiddenUserMessageList(accessParam, delegate(uSocialMessageList res)
			{
				this.OnSuccess_ApiMessageListYell();
			}, delegate(APIError e)
			{
			});
		}
		else if (_messageType == uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT)
		{
			APIAgent.Instance.AccessHiddenUserMessageList(accessParam, delegate(uSocialMessageList res)
			{
				this.OnSuccess_ApiMessageListRaidbossDefeat();
			}, delegate(APIError e)
			{
			});
		}
	}

	private void OnSuccess_ApiMessageListUserBbs()
	{
		// Besides caching, the board tab copies the first message's nickname and text to the
		// parent labels, if those are assigned.
		this._messageListUserBbs = masterDataManager.Instance.UserSocialMessageList;
		this.CreateList();
		if (this._messageListUserBbs != null && this._messageListUserBbs.messageList.Count != 0)
		{
			if (this.labelParentMsgName)
			{
				this.labelParentMsgName.text = this._messageListUserBbs.messageList[0].nickname;
			}
			if (this.labelParentMsgContents)
			{
				this.labelParentMsgContents.text = this._messageListUserBbs.messageList[0].message;
			}
		}
	}

	private void OnSuccess_ApiMessageListYell()
	{
		this._messageListYell = masterDataManager.Instance.UserSocialMessageList;
		this.CreateList();
	}

	private void OnSuccess_ApiMessageListRaidbossDefeat()
	{
		this._messageListRaidbossDefeat = masterDataManager.Instance.UserSocialMessageList;
		this.CreateList();
	}

	/// <summary>
	/// Unity's Destroy removes the rows at the end of the frame, not immediately.
	/// </summary>
	private void ClearList()
	{
		this.Label_EmptyMessage.gameObject.SetActive(false);
		foreach (Transform transform in this.Table_MessageList.GetChildList())
		{
			UnityEngine.Object.Destroy(transform.gameObject);
		}
	}

	private void CreateList()
	{
		RsUtil.StartCoroutineSafe(this, this.CreateListCoroutine());
	}

	private IEnumerator CreateListCoroutine()
	{
		// Waiting one frame lets rows destroyed by ClearList disappear before new rows are added
		// to the same table.
		yield return null;
		uSocialMessageList _messageList = null;
		if (this.currentMessageType == uSocialMessageItem.MessageType.USER_BBS)
		{
			_messageList = this._messageListUserBbs;
		}
		else if (this.currentMessageType == uSocialMessageItem.MessageType.BIT_YELL)
		{
			_messageList = this._messageListYell;
		}
		else if (this.currentMessageType == uSocialMessageItem.MessageType.BIT_RAIDBOSS_DEFEAT)
		{
			_messageList = this._messageListRaidbossDefeat;
		}
		this.scrollView.contentPivot = UIWidget.Pivot.TopLeft;
		if (_messageList == null || _messageList.messageList.Count == 0)
		{
			this.Label_EmptyMessage.gameObject.SetActive(true);
		}
		else
		{
			this.Label_EmptyMessage.gameObject.SetActive(false);
			// The left and right tabs create one generic row per message. The center tab anchors
			// content to the bottom and picks the self or other prefab by comparing each message's
			// userId with the player's.
			if (this.currentMessageType == this.leftMessageType)
			{
				foreach (uSocialMessageItem message in _messageList.messageList)
				{
					UIPartsSocialCommonList _item = RsGUIManager.CreateUI<UIPartsSocialCommonList>("UIPartsSocialCommonList", this.Table_MessageList.gameObject, true);
				}
			}
			else if (this.currentMessageType == this.rightMessageType)
			{
				foreach (uSocialMessageItem message in _messageList.messageList)
				{
					UIPartsSocialCommonList _item3 = RsGUIManager.CreateUI<UIPartsSocialCommonList>("UIPartsSocialCommonList", this.Table_MessageList.gameObject, true);
				}
			}
			else
			{
				this.scrollView.contentPivot = UIWidget.Pivot.Bottom;
				foreach (uSocialMessageItem message in _messageList.messageList)
				{
					if (message.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
					{
						UIViewSocialItemSummary chatItemSelf = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampSelfItem", this.Table_MessageList.gameObject, true);
						chatItemSelf.SocialItemData = message;
					}
					else
					{
						UIViewSocialItemSummary chatItemOther = RsGUIManager.CreateUI<UIViewSocialItemSummary>("UIPartsSocialStampOtherItem", this.Table_MessageList.gameObject, true);
						chatItemOther.SocialItemData = message;
					}
				}
			}
			// A 2x86 spacer widget is appended after the rows. The following yields put one frame
			// before Reposition and another before ResetPosition, so the scroll view is reset
			// against the finished layout.
			UIWidget bufferWidget = NGUITools.AddWidget<UIWidget>(this.Table_MessageList.gameObject, 0);
			bufferWidget.width = 2;
			bufferWidget.height = 86;
			yield return null;
			this.Table_MessageList.Reposition();
			yield return null;
			this.scrollView.ResetPosition();
		}
		yield return null;
		// The table is disabled once the build finishes, including when the list is empty.
		this.Table_MessageList.enabled = false;
		yield break;
	}

	/// <summary>
	/// The old rows are always cleared first. The tab index then picks the type, and the list is
	/// fetched only if that tab's cache is still null. Caches are never reset here, so a tab
	/// revisited later shows its first fetched list.
	/// </summary>
	private void OnChange_TabValue(int _v)
	{
		this.ClearList();
		switch (_v)
		{
		case 0:
			this.currentMessageType = this.leftMessageType;
			if (this._messageListUserBbs == null)
			{
				this.ApiAccess_MessageList(this.currentMessageType);
			}
			else
			{
				this.CreateList();
			}
			break;
		case 1:
			this.currentMessageType = this.centerMessageType;
			if (this._messageListYell == null)
			{
				this.ApiAccess_MessageList(this.currentMessageType);
			}
			else
			{
				this.CreateList();
			}
			break;
		case 2:
			this.currentMessageType = this.rightMessageType;
			if (this._messageListRaidbossDefeat == null)
			{
				this.ApiAccess_MessageList(this.currentMessageType);
			}
			else
			{
				this.CreateList();
			}
			break;
		}
	}

	private void compositeToggleToggle(UICompositeToggle _v)
	{
		_v.booleanValue = !_v.booleanValue;
	}

	private void Onclick_MsgTab()
	{
		this.toggleTab.indexValue = 0;
		this.OnChange_TabValue(0);
	}

	private void Onclick_YellTab()
	{
		this.toggleTab.indexValue = 1;
		this.OnChange_TabValue(1);
	}

	private void Onclick_RaidTab()
	{
		this.toggleTab.indexValue = 2;
		this.OnChange_TabValue(2);
	}
}
