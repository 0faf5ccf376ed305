/*
 * Displays one timeline message together with its creation time, formatted by
 * UISupporter.GetDateStringMDH.
 */
using System;
using UnityEngine;

public class UIPartsPVPMessageItem : MonoBehaviour
{
	[SerializeField]
	private UISprite spriteNewIcon;

	[SerializeField]
	private UILabel Label_DateTime;

	[SerializeField]
	private UILabel Label_Message;

	private uBattleTowerTimeLineData MessageItem;

	public void ApplyParam(uBattleTowerTimeLineData _item)
	{
		// The item is stored even when it is null, before the warning and early return.
		MessageItem = _item;
		if (_item == null)
		{
			LogHelper.LogWarning("uBattleTowerTimeLineData item null.");
			return;
		}
		bool is_new = false;
		spriteNewIcon.gameObject.SetActive(is_new);
		// DateTime.Parse throws on an unparseable createTime, unlike the TryParse used in the
		// history rows.
		DateTime dt = DateTime.Parse(_item.createTime);
		Label_DateTime.text = UISupporter.GetDateStringMDH(dt);
		Label_Message.text = _item.message;
	}
}
