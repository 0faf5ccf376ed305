/*
 * Once shown, waits half a second and then requests the logo screen with an empty callback, so the
 * flow restarts from the logo.
 */
using UnityEngine;
using System.Collections;

public class UIScreenReset : UIScreen
{
    protected override IEnumerator Init()
    {
		return base.Init();
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, Next());
    }

    private IEnumerator Next()
    {
        yield return new WaitForSeconds(0.5f);
        System.Action<UIScreenLogo> callback = (screen) =>
        {
        };
        RsGUIManager.ReqScreen<UIScreenLogo>("UIScreenLogo", true, false, false, callback);
    }
}
