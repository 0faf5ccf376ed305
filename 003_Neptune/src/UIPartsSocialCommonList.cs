/*
 * Shows one message-board row. ApplyParam copies the message, derives flags from messageType bits,
 * loads the avatar asynchronously, fills the labels and picks a subtitle. Tapping the profile
 * opens a detail dialog. While the dialog is open, profileWork.TargetUserId is temporarily
 * switched to the message's author, and the previous id is restored when the dialog closes.
 * Deletion is guarded by m_isClick, asks for confirmation, calls the delete API in a coroutine,
 * and finally runs Callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIPartsSocialCommonList : MonoBehaviour
{
	[SerializeField]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private UILabel Label_Nickname;

	[SerializeField]
	private UILabel Label_DateTime;

	[SerializeField]
	private UILabel Label_Message;

	[SerializeField]
	private UISprite spriteFriendUser;

	[SerializeField]
	private UISprite spriteGuildUser;

	[SerializeField]
	private UISprite spriteFukidashi;

	public System.Action Callback;

	private uUserBbsData MessageItem;

	[SerializeField]
	private UILabel labelBattlePower;

	[SerializeField]
	private UILabel labelBattleRank;

	[SerializeField]
	private UILabel labelGuildName;

	[SerializeField]
	private GameObject arrow;

	public UIButtonTween buttonProfIcon;

	[SerializeField]
	private BoxCollider Avatar_Collider;

	[SerializeField]
	private UISprite spriteNewIcon;

	[SerializeField]
	private UICompositeToggle cToggleSubTitle;

	[SerializeField]
	private UITable tableStatusIcon;

	[SerializeField]
	private BoxCollider Btn_Collider;

	[SerializeField]
	private GameObject Btn_Delete;

	private int m_lastTargetId;

	private bool isNoah;

	private bool isOwnMessage;

	private bool m_isClick;

	public void ApplyParam(uUserBbsData _item, bool _isNew = false)
	{
		LogHelper.Log("======apply parama");
		this.MessageItem = _item.Copy();
		// Bit 32 marks a sender that gets the fixed avatar id, no arrow and disabled avatar and
		// button colliders. Bit 1 marks the message as the player's own.
		this.isNoah = ((_item.messageType & 32) != 0);
		this.isOwnMessage = ((_item.messageType & 1) != 0);
		this.arrow.SetActive(!this.isNoah);
		int id = (!this.isNoah) ? _item.jobAvatarId : 99999;
		// The texture is assigned whenever the load completes, which may be after this method
		// returns.
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(id, delegate(Texture2D x)
		{
			this.Texture_AvatarIcon.mainTexture = x;
		});
		LogHelper.Log("==itemAvatarid: " + _item.jobAvatarId);
		if (this.isNoah)
		{
			this.Avatar_Collider.enabled = false;
			this.Btn_Collider.enabled = false;
		}
		else
		{
			this.Avatar_Collider.enabled = true;
			this.Btn_Collider.enabled = true;
		}
		this.Label_Nickname.text = _item.nickname;
		// createTime is parsed with DateTime.Parse and shown as month/day hour:minutes. A string
		// that cannot be parsed throws a FormatException here, and the remaining labels are left
		// unset.
		this.Label_DateTime.text = DateTime.Parse(_item.createTime).ToString("M/d H:mm");
		this.Label_Message.text = _item.comment;
		this.spriteNewIcon.gameObject.SetActive(_isNew);
		this.spriteFriendUser.gameObject.SetActive(false);
		this.spriteGuildUser.gameObject.SetActive(false);
		// The switch matches the whole messageType value, so a value with several bits set, such
		// as 33, falls to default and hides the subtitle. Nothing in this method shows the
		// subtitle again.
		switch (_item.messageType)
		{
		case 1:
			this.cToggleSubTitle.indexValue = 2;
			break;
		case 4:
			this.cToggleSubTitle.indexValue = 0;
			break;
		case 8:
			this.cToggleSubTitle.indexValue = 1;
			break;
		case 16:
			this.cToggleSubTitle.indexValue = 4;
			break;
		default:
			this.cToggleSubTitle.gameObject.SetActive(false);
			break;
		}
		if (_item.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			if (this.isOwnMessage)
			{
				this.m_isClick = false;
			}
			else
			{
				this.m_isClick = true;
			}
		}
		else
		{
			this.m_isClick = true;
		}
		this.m_isClick = true;
		if (this.Btn_Delete != null)
		{
			this.Btn_Delete.SetActive(false);
		}
		this.tableStatusIcon.repositionNow = true;
	}

	private void OnClick_ProfButton()
	{
		if (!this.isNoah)
		{
			// The previous target id is saved before it is overwritten. The close callback
			// restores it only if it is non-zero, then resets it to 0.
			this.m_lastTargetId = masterDataManager.profileWork.TargetUserId;
			masterDataManager.profileWork.TargetUserId = this.MessageItem.userId;
			if (masterDataManager.profileWork.viewHistory != null)
			{
				masterDataManager.profileWork.viewHistory.Clear();
			}
			UIDialogMessageDetail uidialogMessageDetail = RsGUIManager.ReqDialog<UIDialogMessageDetail>("UIDialogMessageDetail", true, null, null);
			uidialogMessageDetail.ApplyParam(this.MessageItem, delegate
			{
				if (this.m_lastTargetId != 0)
				{
					masterDataManager.profileWork.TargetUserId = this.m_lastTargetId;
					this.m_lastTargetId = 0;
				}
			});
			// The handler is bound by method name with the dialog as its argument. Tapping the
			// dialog's profile icon therefore closes the dialog and then runs this row's own
			// profile icon callbacks.
			EventDelegate.Add(uidialogMessageDetail.buttonProfIcon.CallbackOnClick, new EventDelegate(this, "Onclick_DetailClick", new object[]
			{
				uidialogMessageDetail
			}));
		}
	}

	private void Onclick_DetailClick(UIDialogMessageDetail _v)
	{
		RsGUIManager.RemoveDialog(_v, true, false);
		EventDelegate.Execute(this.buttonProfIcon.CallbackOnClick);
	}

	private void OnClick_DeleteButton()
	{
		// A true m_isClick means a delete is already in progress, so the tap is ignored.
		if (this.m_isClick)
		{
			return;
		}
		// The flag is set before the confirmation so repeated taps do nothing. It is cleared when
		// the user answers No or the API fails. After a successful delete, or when userBbsId is 0,
		// it stays set.
		this.m_isClick = true;
		if (this.MessageItem.userBbsId != 0)
		{
			UIDialogMsg.ShowDialog(string.Empty, "このメッセージを削除しますか？", UIDialog.CommandType.YesNo, delegate(int x)
			{
				if (x == RsCommandValue.OK)
				{
					RsUtil.StartCoroutineSafe(this, this.co_DeleteMessage());
				}
				else
				{
					this.m_isClick = false;
				}
			});
		}
	}

	/// <summary>
	/// The flow waits on local flags: it polls until the API answers, stops on failure, then polls
	/// again until the OK dialog is closed before calling Callback.
	/// </summary>
	private IEnumerator co_DeleteMessage()
	{
		bool _wait = true;
		bool _isSuccess = false;
		APIRequestUserBbsDelete _request = new APIRequestUserBbsDelete();
		_request.userBbsId = this.MessageItem.userBbsId;
		yield return APIAgent.Instance.Access<uUserBbsDelete>(_request, delegate(uUserBbsDelete res)
		{
			_wait = false;
			_isSuccess = true;
		}, delegate(APIError e)
		{
			_wait = false;
			this.m_isClick = false;
		}, null, false, false, false, false, -1, -1, 0f, false);
		while (_wait)
		{
			yield return null;
		}
		if (!_isSuccess)
		{
			yield break;
		}
		_wait = true;
		UIDialogMsg.ShowDialog(string.Empty, "メッセージを削除しました", UIDialog.CommandType.OK, delegate(int x)
		{
			_wait = false;
		});
		while (_wait)
		{
			yield return null;
		}
		if (this.Callback != null)
		{
			this.Callback();
		}
		yield break;
	}
}
