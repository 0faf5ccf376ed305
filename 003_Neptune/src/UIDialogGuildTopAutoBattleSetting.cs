/*
 * Lets the player switch the auto-battle option. Init reads the logged-in user's option into both
 * currentSetting and oldSetting, and the toggle click flips only currentSetting. UpdateToggle
 * shows the switch and enables the change button only while the two values differ. Change sends a
 * modified copy of the option, and on success writes the value locally, broadcasts
 * OnUpdateAutoBattle under the panel root and closes the dialog.
 */
using System.Collections;
using UnityEngine;

public class UIDialogGuildTopAutoBattleSetting : UIDialog
{
	[SerializeField]
	private UICompositeToggle toggleSettings;

	[SerializeField]
	private UICompositeToggle toggleChangeButton;

	private bool currentSetting;

	private bool oldSetting;

	protected override IEnumerator Init()
	{
		uOptionData option = masterDataManager.Instance.UserLogin.optionList;
		// Any value other than 1 counts as off.
		this.currentSetting = ((option.autoBattle == 1) ? true : false);
		this.oldSetting = ((option.autoBattle == 1) ? true : false);
		yield break;
	}

	private void OnClick_TogglePos()
	{
		this.currentSetting = !this.currentSetting;
		this.UpdateToggle();
	}

	protected override void OnShown()
	{
		this.UpdateToggle();
	}

	private void UpdateToggle()
	{
		if (this.currentSetting)
		{
			this.toggleSettings.indexValue = 1;
		}
		else
		{
			this.toggleSettings.indexValue = 0;
		}
		if (this.oldSetting == this.currentSetting)
		{
			this.toggleChangeButton.indexValue = 0;
		}
		else
		{
			this.toggleChangeButton.indexValue = 1;
		}
	}

	/// <summary>
	/// Reloads only currentSetting from the stored option; oldSetting keeps the value read in Init.
	/// </summary>
	private void OnUpdateNextLine()
	{
		uOptionData option = masterDataManager.Instance.UserLogin.optionList;
		this.currentSetting = ((option.autoBattle == 1) ? true : false);
		this.UpdateToggle();
	}

	private void OnClick_Change()
	{
		// The option is cloned so that the stored option changes only after the server accepts the
		// update, in cbSuccessForTeamPositionEdit.
		uOptionData uOptionData = (uOptionData)masterDataManager.Instance.UserLogin.optionList.Clone();
		uOptionData.autoBattle = ((!this.currentSetting) ? 0 : 1);
		APIAccessParameter aPIAccessParameter = new APIAccessParameter();
		aPIAccessParameter.m_OptionSetting = uOptionData;
		APIAgent.Instance.AccessUserOptionList(aPIAccessParameter, delegate(APIResponseBase res)
		{
			this.cbSuccessForTeamPositionEdit();
		}, delegate(APIError e)
		{
			this.cbErrorForTeamPositionEdit();
		}, false);
	}

	private void cbSuccessForTeamPositionEdit()
	{
		masterDataManager.Instance.UserLogin.optionList.autoBattle = ((!this.currentSetting) ? 0 : 1);
		// DontRequireReceiver lets the broadcast pass objects that have no OnUpdateAutoBattle
		// handler.
		this.panel.root.BroadcastMessage("OnUpdateAutoBattle", SendMessageOptions.DontRequireReceiver);
		base.OnClick_BackButton();
	}

	private void cbErrorForTeamPositionEdit()
	{
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
