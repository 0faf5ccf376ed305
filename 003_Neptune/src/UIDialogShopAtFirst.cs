/*
 * Introductory shop dialog: the canvas is placed during Init and faded in once the dialog is
 * shown. A click waits for a fade-out to finish and only then closes the dialog.
 */
using System.Collections;
using UnityEngine;
using Rs;
using System.Collections.Generic;

public class UIDialogShopAtFirst : UIDialog
{
    [SerializeField] private UICanvasWidgetBase canvas;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    void OnClick()
    {
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
        OnClick_BackButton();
	}
}
