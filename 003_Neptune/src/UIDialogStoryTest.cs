/*
 * Plays story scenes for debugging. Init takes the story animator from AnimatorManager and
 * activates it. A part button closes this dialog, unloads the current scene, loads the named scene
 * in debug mode, starts it and destroys this dialog.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class UIDialogStoryTest : UIDialog
{
	// Animator
	private AnimatorTakeStory m_takeStory;

	/// <summary>
	/// ダイアログの基本処理
	/// </summary>
	protected override IEnumerator Init()
	{
		m_takeStory = RsSingleton<AnimatorManager>.Instance.m_takeStory;
		m_takeStory.gameObject.SetActive(true);

		yield break;
	}

	/// <summary>
	/// ボタンが押された時の処理を記述する
	/// </summary>
	private void OnClickParts(string name)
	{
		// ログ出力
		LogHelper.Log(name);

		this.OnClick_BackButton();
		m_takeStory.UnloadScene();

		m_takeStory._IsSceneDebug = true;
		m_takeStory._DBGSceneName = name;
		// Low-performance devices get a suffixed scene name; for example, "story01" becomes
		// "story01_Low".
		if (PerformanceManager.isLowPerformance) m_takeStory._DBGSceneName += "_Low";

		m_takeStory.LoadScene();

		m_takeStory.StartScene();

		Destroy(this.gameObject);

		// サクラチューがまじで邪魔なので
		GameObject sakura = GameObject.Find("UIScreenTop");
		if(sakura != null)
		{
			sakura.SetActive(false);
		}
	}

	/// <summary>
	/// 再読み込みボタンが押された時の処理を記述する
	/// </summary>
	private void OnClickAgain()
	{
		m_takeStory.UnloadScene();
		// Reloads the current scene without starting it.
		m_takeStory.LoadScene();
		this.OnClick_BackButton();
	}

	/// <summary>
	/// メインシーンへ戻るボタンが押された時の処理を記述する
	/// </summary>
	private void OnClickMain()
	{
		Application.LoadLevel("main");
	}
}
