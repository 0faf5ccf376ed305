/*
 * After being shown, waits 0.2 seconds and then requests My Page through UISupporter, acting only
 * as a pass-through screen.
 */
using UnityEngine;
using System.Collections;

public class UIScreenResetMyPage : UIScreen
{
    protected override IEnumerator Init()
    {
        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, Next());
    }

    private IEnumerator Next()
    {
        yield return new WaitForSeconds(0.2f);
		UISupporter.ReqScreenMyPage();
    }
}
