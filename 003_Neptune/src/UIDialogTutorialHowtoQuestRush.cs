/*
 * Dialog whose back button only defers to the base dialog handling.
 */
using UnityEngine;

/// <summary>
/// Dialog
/// </summary>
public class UIDialogTutorialHowtoQuestRush : UIDialog
{
	public UIDialogTutorialHowtoQuestRush()
	{
	}
	
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
}
