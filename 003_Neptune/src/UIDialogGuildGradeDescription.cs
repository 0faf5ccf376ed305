/*
 * Shows a description dialog: Init only brings the canvas in, OnShown starts its fade-in, and the
 * back button calls the base handler directly, without a fade-out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using Datas;
using Datas.Battle;
using UI.Battle.Parts;

public class UIDialogGuildGradeDescription : UIDialog {

    [SerializeField]
    UICanvasWidgetBase canvas;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, StartCanvasAnim());
    }
    IEnumerator StartCanvasAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    public override void OnClick_BackButton()
    {        
        base.OnClick_BackButton();
    }
}
