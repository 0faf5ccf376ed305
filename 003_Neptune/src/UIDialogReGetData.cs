/*
 * Shows a dialog that fades its canvas in when shown and fades it out before the base back-button
 * handling runs. Its OK button clears the Unity and asset bundle caches once, removes the current
 * screen and requests the reset screen.
 */
using Chopin;
using Constant;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogReGetData : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	
	/// <summary>
	/// Set on the first OK press so later presses return early and the cache clear and screen
	/// change run once; Init resets it.
	/// </summary>
	private bool m_isClick;

	protected override IEnumerator Init()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		
		this.m_isClick = false;

		this.canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();

		// StartInitAnim ends the auto-play that Init started, but only after the fade-in finishes.
		RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		yield break;
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		RsSingleton<UISupporter>.Instance.StartAutoPlay();

		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));

		RsSingleton<UISupporter>.Instance.FinishAutoPlay();

		// Runs only after the fade-out coroutine completes, so the dialog is not closed
		// mid-animation.
		base.OnClick_BackButton();
		yield break;
	}

	public void OnClick_OK()
	{
		if (m_isClick)
			return;

		m_isClick = true;

		/// 캐쉬 클리어 실행.
		Caching.CleanCache();
		RsAssetBundleController.ClearAllCaches(false);

		/// scene 이동
		UIScreen currScreen = RsGUIManager.currentScreen2;
		if (currScreen != null)
		{
			RsGUIManager.RemoveScreen(true, currScreen, true);
		}

		RsGUIManager.ReqScreen<UIScreenReset>("UIScreenReset", true, false, false, null);
	}
}
