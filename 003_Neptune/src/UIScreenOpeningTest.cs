/*
 * Opens a debug dialog as soon as the screen is shown. The back handler unloads the opening take,
 * removes the tutorial and story screens, and requests the top screen.
 */
using System.Collections;
using System.Collections.Generic;

public class UIScreenOpeningTest : UIScreen
{
	protected override IEnumerator Init()
	{
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		OnClickButton();
	}

	private void OnClickButton()
	{
		RsGUIManager.ReqDialog("__Debug/UIDialogOpeningTest");
	}

	private void OnClickBackButton()
	{
		RsSingleton<AnimatorManager>.Instance.m_takeOpening.UnloadScene();
		RsGUIManager.RemoveScreen<UIScreenTutorial>();
		RsGUIManager.RemoveScreen<UIScreenStory>();
		RsGUIManager.ReqScreen("UIScreenTop");
	}
}
