/*
 * Mission dialog that brings its canvas in during Init and, once shown, starts a coroutine that
 * waits on the canvas fade-in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSocialFreiendMission : UIDialog
{

    [SerializeField]
    private UICanvasWidgetBase canvasAnim;

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }

}
