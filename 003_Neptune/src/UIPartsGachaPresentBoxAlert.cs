/*
 * Shows a text alert banner: it sets the label, fades the canvas in, waits one second, fades out,
 * then runs the action.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIPartsGachaPresentBoxAlert : MonoBehaviour {
	[SerializeField]	private UICanvasWidgetBase	canvas;
    [SerializeField] private UILabel	    Label_AlertText;

    public void Boot(string _text,System.Action action) {
        LogHelper.Log("GachaPresentBox : UIPartsGachaPresentBoxAlert");

        SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click, 1f, false);
        
        // Each view reference is null-checked, so with no canvas the alert still waits one second
        // and calls the action.
        if (Label_AlertText != null) {
            Label_AlertText.text = _text;
        }

        if (canvas != null) {
            canvas.CanvasIn();
        }
        RsUtil.StartCoroutineSafe(this, Play(action));
	}

	private IEnumerator Play(System.Action action) {
        if (canvas != null) {
            yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        }
        yield return new WaitForSeconds(1f);

        if (canvas != null) {
            yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
        }
		// A null action is skipped.
		if(action != null) action();
	}
}
