/*
 * Pass-through screen with no header or footer. Once shown, it finishes footer setup and, one
 * frame later, requests the gacha top screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenResetGachaTop : UIScreen
{
    protected override IEnumerator Init()
    {
        this.showBaseHeaderFooter = SHOW_BASE_HEADER_HOOTER.None;
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        UIFaceFooter.Instance.FinishInitialize();
        RsUtil.StartCoroutineSafe(this, OnShownCoroutine());
    }

    private IEnumerator OnShownCoroutine()
    {
        // Waits one frame so OnShown finishes before the screen change is requested.
        yield return null;
        RsGUIManager.ReqScreen<UIScreenGachaTop>("Gacha/UIScreenGachaTop");
    }
}
