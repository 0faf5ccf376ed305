/*
 * Displays a canvas that is set in on Init, faded in once the dialog is shown, and faded out
 * before the dialog closes.
 */
using System.Collections;
using UnityEngine;

public class UIDialogRaidWeakPointImage : UIDialog
{
#region define
	[SerializeField] private UICanvasWidgetBase canvas;
#endregion define

#region method

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		// The base close runs only after the fade finishes.
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}
#endregion method

}
