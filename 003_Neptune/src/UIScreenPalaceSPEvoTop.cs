/*
 * Screen whose back button defers to the base screen and whose evolution button opens a
 * confirmation dialog.
 */
using UnityEngine;

public class UIScreenPalaceSPEvoTop : UIScreen
{
	public UIScreenPalaceSPEvoTop()
	{
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_NextAction()
	{
	}

	private void OnClick_EvolutionButton()
	{
		RsGUIManager.ReqDialog("Palace/UIDialogPalaceSPEvoConfirm", true, null, null);
	}
}
