/*
 * Fills one social message row from a uSocialMessageItem and keeps the item for the click
 * handlers. The reply button passes the item to UIDialogSocialBtnList; the icon stores the
 * sender's userId in profileWork before the profile dialog opens.
 */
using System;
using UnityEngine;

public class UIPartsSocialMessageItem : MonoBehaviour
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
	private UILabel Label_Message;

	[SerializeField]
	private GameObject objRply;

	private uSocialMessageItem MessageItem;

	public void ApplyParam(uSocialMessageItem _item)
	{
		MessageItem = _item;
		// type is counted from 1 while the toggle index is counted from 0, so type 1 selects index
		// 0.
		Toggle_MessageType.indexValue = (int)(_item.type - 1);
		RsSingleton<RsAssetManager>.Instance.LoadAvatarTallIconAsync(_item.jobAvatarId, delegate(Texture2D x)
		{
			Texture_AvatarIcon.mainTexture = x;
		});
		Label_Nickname.text = _item.nickname;
		Label_DateTime.text = DateTime.Parse(_item.createTime).ToString("MM/dd HH:mm");
		Label_Message.text = _item.message;
		// The reply control is only hidden here, for the player's own messages; it is never turned
		// back on.
		if (_item.userId == masterDataManager.Instance.UserStatus.playerInfo.userId)
		{
			objRply.SetActive(false);
		}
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
}
