/*
 * Debug screen whose button handler opens the story test dialog from the __Debug prefabs.
 */
using UnityEngine;

/// <summary>ストーリー選択画面。</summary>
public class UIScreenStoryTest : UIScreen
{
	#region callbacks
	/// <summary>PLAYボタンのTrigger。</summary>
	private void OnClickButton()
	{
		RsGUIManager.ReqDialog("__Debug/UIDialogStoryTest", true);
	}
	#endregion
}
