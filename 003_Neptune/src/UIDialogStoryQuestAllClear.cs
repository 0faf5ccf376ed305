/*
 * Fades its canvas in once the dialog is shown. On back, it waits for the canvas fade-out to
 * finish before running the base back-button handling, so the dialog closes only after the fade.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

/// <summary>
/// Dialog
/// </summary>
public class UIDialogStoryQuestAllClear : UIDialog
{
	[SerializeField] private UICanvasWidgetBase canvas;

	public UIDialogStoryQuestAllClear()
	{
	}
	
	
	/// <summary>
	/// Init.
	/// </summary>
	protected override IEnumerator Init()
	{
		this.canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
	}
}
