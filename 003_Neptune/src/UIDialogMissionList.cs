/*
 * Lists the normal missions of one category in a table-view dialog. Boot stores the category data;
 * Init then requests that category's missions from the API, sorts them and rebuilds the table. The
 * table calls back NumberOfCell and CellForRowAtIndexPath to build one list-item part per mission,
 * and CellRemove to destroy it. On a null response or an error the list is left unset, so
 * NumberOfCell reports zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIDialogMissionList : UIDialog, UITableViewListener
{
    [SerializeField] UICanvasWidgetBase canvas;
    [SerializeField] UITableViewWrapper TableView;

    List<uMissionNormalDetailListData> ListForTableView;
    uMissionNormalListData missionData;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();

        //テーブルビュー用 ミッションのデータ取得
        var request = new APIRequestMissionNormalDetail();
        request.categoryId = missionData.normalMissionCategoryId;
        yield return APIAgent.Instance.Access<uMissionNormalDetailList>(request, (res) => {
            if (res != null)
            {
                ListForTableView = res.missionList;
                // Puts missions in RECEIVE status after all others and orders each group by
                // ascending level; levels 3 (RECEIVE), 5 and 1 sort to 1, 5, 3.
                ListForTableView.Sort((a, b) => {
                    if (a.status == uMissionNormalDetailListData.STATUS.RECEIVE && b.status != uMissionNormalDetailListData.STATUS.RECEIVE)
                        return 1;
                    if (a.status != uMissionNormalDetailListData.STATUS.RECEIVE && b.status == uMissionNormalDetailListData.STATUS.RECEIVE)
                        return -1;
                    return a.level - b.level;
                });
            }
        },(err) => { });

        // The listener is assigned before Rebuild so the rebuild can use this dialog's cell
        // callbacks.
        TableView.Listener = this;
        yield return TableView.Rebuild(0, true);

        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
    }

    public void Boot(uMissionNormalListData _missionData)
    {
        missionData = _missionData;
    }

    public int NumberOfCell()
    {
        if (ListForTableView == null)
            return 0;

        return ListForTableView.Count;
    }

    /// <summary>
    /// Returns null for an index outside the list or when no data has arrived; otherwise it creates
    /// a new list-item part from the Mission prefab path and boots it with that mission.
    /// </summary>
    public GameObject CellForRowAtIndexPath(int index)
    {
        if (ListForTableView == null)
            return null;

        if (ListForTableView.Count <= index)
            return null;

        if (index < 0)
            return null;

        var prefab = RsGUIManager.CreateUI<UIPartsMissionListItem>("Mission/UIPartsMissionListItem", null);

        prefab.Boot(ListForTableView[index]);

        return prefab.gameObject;
    }

    public void CellRemove(int index, GameObject obj)
    {
        Destroy(obj);
    }
}
