/*
 * Shows the smith result view inside this dialog and plays its animation. When its back button is
 * pressed, the dialog hides the card shine objects, calls mCallBack and removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogPalaceManaFountainResult : UIDialog
{
	public delegate void ResultEnd();
	private UIPartsSmithCommonResult resultView;
	public ResultEnd mCallBack;

	protected override IEnumerator Init()
	{
		resultView = RsGUIManager.CreateUI<UIPartsSmithCommonResult>("UIPartsSmithCommonResult", this.gameObject, true);
		// The handler is bound by its method name as a string, so renaming
		// OnClick_ResultViewBackButton breaks the binding.
		EventDelegate.Add(resultView.backButton.CallbackOnClick, new EventDelegate(this, "OnClick_ResultViewBackButton"));
		resultView.CreateUIParts();
		resultView.PlayAnimation();
		resultView.TriggerStart();
		return base.Init();
	}

	public void OnClick_ResultViewBackButton()
	{
		// Objects are found by name in the whole scene. A missing one is skipped.
		GameObject shineObj = GameObject.Find("CardShine1");
		if(shineObj != null)
		{
			shineObj.SetActive(false);
		}

		GameObject shineObj2 = GameObject.Find("CardShine2");
		if(shineObj2 != null)
		{
			shineObj2.SetActive(false);
		}

		// mCallBack runs before the dialog is removed and must be set by the opener.
		this.mCallBack();
		RsGUIManager.RemoveDialog(this, true, false);
	}
}
