/*
 * Dialog whose lifecycle and back-button overrides only call the UIDialog base.
 */
using UnityEngine;

public class UIDialogCampaign : UIDialog
{
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}


	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
