/*
 * Fills a foldable social row for a raid entry: avatar, name, time, level, and friend and guild
 * marks. ApplyParam also starts statusSet, which repositions the relation table and then the
 * status table one frame apart, so the layout follows the marks just shown or hidden.
 * toggleMoreTable flips the fold state and then re-lays out this row's table before the parent
 * table. The click handlers use the kept item's userId to open the profile or message dialogs or
 * to send a cheer, and pass the item itself to the reply dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSocialRaidList : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle Toggle_MessageType;

	[SerializeField]
	private UITexture Texture_AvatarIcon;

	[SerializeField]
	private UILabel Label_Nickname;

	[SerializeField]
	private UILabel Label_DateTime;

	[SerializeField]
	private UILabel Label_Rank;

	[SerializeField]
	private GameObject objRply;

	[SerializeField]
	private UISprite spriteFriendUser;

	[SerializeField]
	private UISprite spriteGuildUser;

	/// <summary>
	/// Kept by ApplyParam for the click handlers.
	/// </summary>
	private uSocialMessageItem MessageItem;

	[SerializeField]
	private UIFoldableScale foldableScale;

	[SerializeField]
	private UISprite spriteNewIcon;

	[SerializeField]
	private UITable tableRelation;

	[SerializeField]
	private UITable tableStatus;

	public UITable tableParent;

	public UITable tableSelf;

	public void ApplyParam(uSocialMessageItem _item)
	{
		MessageItem = _item;
		RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(_item.jobAvatarId, delegate(Texture2D x)
		{
			Texture_AvatarIcon.mainTexture = x;
		});
		Label_Nickname.text = _item.nickname;
		Label_DateTime.text = DateTime.Parse(_item.createTime).ToString("MM/dd HH:mm");
		Label_Rank.text = $"{_item.level}";
		// The player's own row hides reply and the fold control.
		if (_item.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			objRply.SetActive(false);
			foldableScale.gameObject.SetActive(false);
		}
		spriteNewIcon.gameObject.SetActive(false);
		// Each mark is shown only when its flag equals 1; any other value hides it.
		if (_item.isFriend == 1)
		{
			spriteFriendUser.gameObject.SetActive(true);
		}
		else
		{
			spriteFriendUser.gameObject.SetActive(false);
		}
		if (_item.isGuild == 1)
		{
			spriteGuildUser.gameObject.SetActive(true);
		}
		else
		{
			spriteGuildUser.gameObject.SetActive(false);
		}
		RsUtil.StartCoroutineSafe(this, statusSet());
	}

	/// <summary>
	/// Repositioning waits a frame so the tables measure the marks after SetActive has taken
	/// effect.
	/// </summary>
	private IEnumerator statusSet()
	{
		tableRelation.repositionNow = true;
		yield return null;
		tableStatus.repositionNow = true;
		yield return null;
	}

	private void Onclick_ToggleMore()
	{
		RsUtil.StartCoroutineSafe(this, toggleMoreTable());
	}

	/// <summary>
	/// Unlike the message list, this toggle swaps no labels; it only flips the state and re-lays
	/// out the tables.
	/// </summary>
	private IEnumerator toggleMoreTable()
	{
		tableParent.enabled = true;
		tableSelf.enabled = true;
		yield return null;
		foldableScale.state = !foldableScale.state;
		yield return new WaitForSeconds(0.12f);
		foldableScale.GetComponent<UIWidget>().alpha = 1f;
		tableSelf.repositionNow = true;
		yield return null;
		tableSelf.enabled = false;
		yield return null;
		tableParent.repositionNow = true;
		yield return null;
		tableParent.enabled = false;
	}

	private void OnClick_ReplyButton()
	{
		UIDialogSocialBtnList dialog = RsGUIManager.ReqDialog<UIDialogSocialBtnList>("UIDialogSocialBtnList", true, null);
		dialog.MessageItem = MessageItem;
	}

	private void OnClick_UserIcon()
	{
		masterDataManager.profileWork.TargetUserId = MessageItem.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, null);
	}

	private void OnClick_ProfButton()
	{
		masterDataManager.profileWork.TargetUserId = MessageItem.userId;
		RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true, null);
	}

	private void OnClick_MessagButton()
	{
		masterDataManager.profileWork.TargetUserId = MessageItem.userId;
		UIDialogProfileMessageSend dialog = RsGUIManager.ReqDialog<UIDialogProfileMessageSend>("Profile/UIDialogProfileMessageSend");
	}

	/// <summary>
	/// Sends a cheer request; only success gives feedback.
	/// </summary>
	private void OnClick_YellButton()
	{
		APIRequestUserAreSend request = new APIRequestUserAreSend();
		request.targetUserId = MessageItem.userId;
		APIAgent.Instance.Access<APIResponseBase>(request, delegate
		{
			UIDialogMsg.ShowDialog(string.Empty, "エールを送りました", UIDialog.CommandType.OK, delegate
			{
			});
		}, delegate
		{
		});
	}
}
