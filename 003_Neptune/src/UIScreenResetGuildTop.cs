/*
 * Waits one frame after being shown and then requests the guild top screen, acting only as a
 * pass-through that reopens guild top.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIScreenResetGuildTop : UIScreen
{
    protected override IEnumerator Init()
    {
        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, OnShownCoroutine());
    }

    IEnumerator OnShownCoroutine() {
        yield return null;
        RsGUIManager.ReqScreen<UIScreenGuildTop>("Guild/UIScreenGuildTop", true, false, false);
    }
}
