/*
 * Shows a one-shot dialog that fades its canvas in when displayed and reveals a touch toggle once
 * the fade ends, if viewTouch allows it. A click fades the canvas out, hides the toggle, runs the
 * callback stored by Boot and then closes through the back-button path. Boot should run before the
 * dialog is clicked, or no callback fires.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIDialogGachaTypeShotSchedule : UIDialog
{

    public enum TOUCH_TYPE
    {
        NORMAL,
        CIRCLE,
    }

    [SerializeField]
    UICanvasWidgetBase canvas;

    [SerializeField]
    UITexture texure;

    [SerializeField]
    UICompositeToggle toggle;

    Action callback;

    int index;

    public bool viewTouch = true;
    
    protected override IEnumerator Init()
    {
        canvas.CanvasIn();

        toggle.gameObject.SetActive(false);

        yield break;
    }


    public void Boot(Action callback, TOUCH_TYPE touchType = TOUCH_TYPE.NORMAL)
    {
        // The parameter is overwritten before use, so toggle.indexValue is always set to NORMAL
        // (0) whatever the caller passes.
        touchType = TOUCH_TYPE.NORMAL;
        this.callback = callback;
        toggle.indexValue = (int)touchType;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, FadeIn());

        SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);
    }

    private IEnumerator FadeIn()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

        // The toggle stays hidden from Init until the fade-in coroutine has finished.
        if (viewTouch)
        {
            toggle.gameObject.SetActive(true);
        }
    }

    void OnClick()
    {
        RsUtil.StartCoroutineSafe(this, FadeOut());
    }

    private IEnumerator FadeOut()
    {
        // The callback runs only after the fade-out completes and before the dialog closes.
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
        toggle.gameObject.SetActive(false);

        if (this.callback != null)
        {
            callback();
        }

        OnClick_BackButton();
    }

}
