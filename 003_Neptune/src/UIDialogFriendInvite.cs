/*
 * Friend invitation dialog with two tabs: TabChange shows the code window for index 0 and the
 * reward window for 1, ignoring any other index, and the share buttons do nothing.
 */
using UnityEngine;

public class UIDialogFriendInvite : UIDialog
{
	[SerializeField]
	private GameObject WindowCode;

	[SerializeField]
	private GameObject WindowReward;

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Mail()
	{
	}

	private void OnClick_Line()
	{
	}

	private void OnClick_FB()
	{
	}

	private void OnClick_TW()
	{
	}

	private void TabChange(int index)
	{
		switch (index)
		{
		case 0:
			this.WindowCode.SetActive(true);
			this.WindowReward.SetActive(false);
			break;
		case 1:
			this.WindowCode.SetActive(false);
			this.WindowReward.SetActive(true);
			break;
		}
	}
}
