/*
 * Once shown, waits 0.1 seconds and then opens the world quest list screen. Its callback switches
 * that screen to the area list rather than the stage list.
 */
using UnityEngine;
using System.Collections;

public class UIScreenResetWorldQuestList : UIScreen
{
    protected override IEnumerator Init()
    {
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, Move());
    }

    private IEnumerator Move()
    {
        yield return new WaitForSeconds(0.1f);
        System.Action<UIScreenWorldQuestList> callback = (s) => s.BootAreaList();
        RsGUIManager.ReqScreen<UIScreenWorldQuestList>("Quest/UIScreenWorldQuestList", true, false, false, callback);
    }
}
