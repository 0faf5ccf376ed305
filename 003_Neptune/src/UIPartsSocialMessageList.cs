/*
 * Fills a foldable social message row and runs its fold animation. ApplyParam sets the labels and
 * keeps the item. Onclick_ToggleMore starts toggleMoreTable, which swaps the short and full
 * message labels and re-lays out this row's table and then the parent table. The other handlers
 * use the kept item's userId for the profile, message, reply and cheer actions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsSocialMessageList : MonoBehaviour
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

	/// <summary>
	/// Set by ApplyParam; every click handler reads it, so ApplyParam must run first.
	/// </summary>
	private uSocialMessageItem MessageItem;

	[SerializeField]
	private UILabel labelCloseTxt;

	[SerializeField]
	private UILabel labelOpenTxt;

	[SerializeField]
	private UIFoldableScale foldableScale;

	[SerializeField]
	private UISprite spriteNewIcon;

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
		labelOpenTxt.text = _item.message;
		labelCloseTxt.text = _item.message;
		Label_Rank.text = $"{_item.level}";
		// The player's own rows hide the reply control and the fold control.
		if (_item.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			objRply.SetActive(false);
			foldableScale.gameObject.SetActive(false);
		}
		spriteNewIcon.gameObject.SetActive(false);
	}

	private void Onclick_ToggleMore()
	{
		RsUtil.StartCoroutineSafe(this, toggleMoreTable());
	}

	/// <summary>
	/// The tables are enabled for the layout passes and disabled again afterwards. Labels are
	/// chosen from the state before the flip: a folded row shows the full text and hides reply.
	/// </summary>
	private IEnumerator toggleMoreTable()
	{
		tableParent.enabled = true;
		tableSelf.enabled = true;
		yield return null;
		if (!foldableScale.state)
		{
			objRply.SetActive(false);
			labelCloseTxt.gameObject.SetActive(false);
			labelOpenTxt.gameObject.SetActive(true);
		}
		else
		{
			if (MessageItem.userId != masterDataManager.Instance.UserStatus.playerInfo.userId)
			{
				objRply.SetActive(true);
			}
			labelCloseTxt.gameObject.SetActive(true);
			labelOpenTxt.gameObject.SetActive(false);
		}
		foldableScale.state = !foldableScale.state;
		// After the 0.12 s wait, this row is repositioned before the parent, so the parent lays
		// out with the row's new size.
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
	/// Sends a cheer to the row's user; success shows a confirmation dialog, and the failure
	/// callback does nothing.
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
