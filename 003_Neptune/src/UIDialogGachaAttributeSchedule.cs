/*
 * Shows a schedule overlay. Boot stores the close callback and sets the touch-prompt and texture
 * toggles. Init hides the prompt. OnShown plays a click sound and fades in, then shows the prompt
 * only if viewTouch is set. A click fades out, hides the prompt, runs the callback and then closes
 * through the base back handler.
 */
using UnityEngine;
using System.Collections;

public class UIDialogGachaAttributeSchedule : UIDialog {

    public enum TOUCH_TYPE
    {
        NORMAL,
        CIRCLE,
    }

    public enum TEXTURE_TYPE
    {
        NONE        ,
        SCHEDULE    ,
        LINEUP      ,
        BONUS_LINEUP,
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICompositeToggle toggle;

    [SerializeField]
    private UICompositeToggle toggleTexture;

    private System.Action callback;

    private int index;

    /// <summary>
    /// A public field, so it can be turned off before the dialog is shown to keep the touch prompt
    /// hidden.
    /// </summary>
    public bool viewTouch = true;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        toggle.gameObject.SetActive(false);

        yield break;
    }

    public void Boot(System.Action callback, TOUCH_TYPE touchType = TOUCH_TYPE.NORMAL, TEXTURE_TYPE textureType = TEXTURE_TYPE.NONE)
    {
            touchType = TOUCH_TYPE.NORMAL;
        this.callback = callback;
        toggle.indexValue = (int)touchType;
        // textureType picks which texture the second toggle shows, with NONE as index 0.
        toggleTexture.SetIndexValue((int)textureType);
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this,FadeIn());
        SoundManager.SePlay(SoundManager.SE_ID._se_ui_green_click);
    }

    private IEnumerator FadeIn()
    {
        yield return RsUtil.StartCoroutineSafe(this,canvas.FadeIn());
        if (viewTouch)
        {
            toggle.gameObject.SetActive(true);
        }
    }

    private void OnClick()
    {
        RsUtil.StartCoroutineSafe(this,FadeOut());
    }

    private IEnumerator FadeOut()
    {
        yield return RsUtil.StartCoroutineSafe(this,canvas.FadeOut());
        toggle.gameObject.SetActive(false);

        // The callback is optional. It runs after the fade-out and before the base handler closes
        // the dialog.
        if (this.callback != null)
        {
            this.callback();
        }
        base.OnClick_BackButton();
    }

}
