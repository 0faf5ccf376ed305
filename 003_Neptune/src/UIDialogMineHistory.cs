/*
 * Fills a scrolling table with one history row for each mine reward entry in the master data's
 * reward status, then shows the empty label when no row was made. Init pools the row prefab before
 * it creates any rows. OnShown fades the canvas in. OnDestroy releases the same prefab path, so
 * the pool is held for as long as the dialog exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogMineHistory : UIDialog
{
    [SerializeField]
    UIScrollView scrollView;
    [SerializeField]
    UITable table;
    [SerializeField]
    UILabel labelNoItem;
    [SerializeField]
    UICanvasWidgetBase canvas;

    protected override IEnumerator Init()
    {
        var list = new List<uMineRewardItemData>();
        if (masterDataManager.Instance.MineRewardStatus != null
            && !RsUtil.IsNullOrEmpty(masterDataManager.Instance.MineRewardStatus.rewardList))
        {
            list = masterDataManager.Instance.MineRewardStatus.rewardList;
        }

        RsGUIManager.PoolPrefabUI<UIPartsMineHistoryItem>("Mine/UIPartsMineHistoryItem");

        var itemCount = 0;
        if (list != null)
        {
            foreach (var item in list)
            {
                if (item == null) continue;

                var parts = RsGUIManager.CreateUI<UIPartsMineHistoryItem>("Mine/UIPartsMineHistoryItem", table, true);
                if (parts == null) continue;
                parts.SetData(item);
                // Counted only after a row is created and filled, so null entries and failed
                // creations do not count, and the empty label stays visible when nothing else is
                // added.
                ++itemCount;
            }
        }

        if (table)
        {
            table.Reposition();
        }

        var isNoItem = itemCount == 0;
        labelNoItem.gameObject.SetActive(isNoItem);

        canvas.CanvasIn();

        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    protected override void OnDestroy()
    {
        RsGUIManager.ReleasePrefabUI("Mine/UIPartsMineHistoryItem");

        base.OnDestroy();
        return;
    }
}
