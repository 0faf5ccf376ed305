/*
 * A help dialog that only animates its canvas: Init puts the canvas in its starting state, OnShown
 * fades it in, and the back button fades it out before the base class handles the click.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogJobSortStarHelp : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase	canvas;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return	RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return	RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		// Runs only after the fade-out coroutine has finished, so the base back action happens
		// once the canvas is faded out.
		base.OnClick_BackButton();
	}
}
