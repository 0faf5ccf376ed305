/*
 * Stacks raid attack cut-in items as they arrive, each delayed by its index in whole seconds. When
 * an item appears it is created at the container origin, and every older child slides 65 units
 * down. The new item then slides in from x -320 once those moves have started. ClearList stops
 * pending delayed adds and destroys all shown items.
 */
using UnityEngine;
using System.Collections;

public class UIPartsRaidAttackCutinContainer : MonoBehaviour 
{
    private float LastAdd;
    private float INTERVAL = 1f;

    public void ClearList()
    {
        StopAllCoroutines();
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }
        // With INTERVAL at 1, this sets LastAdd 0.9 s before the current real time.
        LastAdd = Time.realtimeSinceStartup - INTERVAL + 0.1f;
    }

    public void AddItem(uRaidbossAttackLogData attackLog, int index)
    {
        // For example, index 3 waits 3 s before its item appears.
        RsUtil.StartCoroutineSafe(this, DelayAddItem(attackLog, ((float)index) * 1f));
    }

    private IEnumerator DelayAddItem(uRaidbossAttackLogData attackLog, float delay)
    {
        yield return new WaitForSeconds(delay);
        // Skips the add if the container became inactive during the wait.
        if (!gameObject.activeInHierarchy)
        {
            yield break;
        }
        var item = RsGUIManager.CreateUI<UIPartsRaidAttackCutinItem>("UIPartsRaidAttackCutinItem", gameObject, true);
        item.SetData(attackLog);
        item.transform.localPosition = new Vector3(0f, 0f, 0f);
        int idx = 0;
        foreach (Transform child in transform)
        {
            // Moves every child but the last in sibling order; with three children, the first two
            // each drop 65 units.
            if (idx < transform.childCount - 1)
            {
                iTween.MoveTo(child.gameObject, iTween.Hash("y", child.transform.localPosition.y - 65, "islocal", true, "time", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
                idx++;
            }
        }
        // スライド
        iTween.MoveFrom(item.gameObject, iTween.Hash("x", -320f, "islocal", true, "time", 0.28f, "delay", 0.2f, "easetype", iTween.EaseType.easeInOutExpo));
    }
}
