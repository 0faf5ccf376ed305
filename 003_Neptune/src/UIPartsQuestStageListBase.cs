/*
 * Quest stage list page: a UITable of stage entries inside a UIScrollView, framed by the objects
 * in questSlideBefore and questSlideAfter. SetList records the frame objects' resting positions
 * once, then runs co_SetStageList. Over several frames, DelayReposition sorts the table children
 * by numeric name and relays out the table. It then scrolls to the current stage using fixed row
 * heights, marks the page initialized and slides in the frame objects plus a window of table rows.
 * SwitchOut slides out the frame objects and all table rows in before, rows, after order.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class UIPartsQuestStageListBase : UIPartsQuestBase
{
    #region inspector...
    [SerializeField]
    private UIScrollView scrollStageList;
    [SerializeField]
    private UITable tableStageList;
    #endregion

    protected bool isQuestClear;
    protected uQuestAreaListData areaData;

    [SerializeField]
    List<GameObject> questSlideBefore;
    [SerializeField]
    List<GameObject> questSlideAfter;

    protected List<Vector2> posSlideBefore;
    protected List<Vector2> posSlideAfter;

    protected int nowStageIndex;
    protected int nowMissionIndex;

    protected int totalStageNum;
    protected int totalMissionNum;

    protected UIWrapContent listWrap;
    private bool isFullMoon = false;

    public bool IsQuestClear
    {
        get { return this.isQuestClear; }
        set { this.isQuestClear = value; }
    }

	private void Awake()
	{
	
	}

    protected void SetAsFullMoon()
    {
        isFullMoon = true;
    }

    void SetItemData(GameObject go, int wrapIndex, int realIndex)
    {
        // Makes realIndex non-negative; nothing else is done with it.
        if (realIndex < 0)
        {
            realIndex *= -1;
        }
    }

    protected void SetupAreaListData(uQuestAreaListData data)
    {
        this.areaData = data;
    }

    public override IEnumerator SetList(bool toRightPage, bool isNoTime)
    {
        // Captured only on the first SetList, so later calls restore the same resting positions
        // even after slides have moved the objects.
        if (posSlideBefore == null)
        {
            posSlideBefore = new List<Vector2>();
            foreach (var go in questSlideBefore)
            {
                var pos = new Vector2();
                pos.x = go.gameObject.transform.localPosition.x;
                pos.y = go.gameObject.transform.localPosition.y;
                posSlideBefore.Add(pos);
            }
        }
        
        if (posSlideAfter == null)
        {
            posSlideAfter = new List<Vector2>();
            foreach (var go in questSlideAfter)
            {
                var pos = new Vector2();
                pos.x = go.gameObject.transform.localPosition.x;
                pos.y = go.gameObject.transform.localPosition.y;
                posSlideAfter.Add(pos);
            }
        }

        yield return RsUtil.StartCoroutineSafe(this, co_SetStageList(toRightPage, isNoTime));
    }
    
    public override IEnumerator SwitchIn(bool toRightPage, bool isNoTime)
    {
        yield return RsUtil.StartCoroutineSafe(this, base.SwitchIn(toRightPage, isNoTime));
    }

    public override IEnumerator SwitchOut(bool toRightPage, bool isNoTime)
    {
        List<GameObject> list = new List<GameObject>();
        list.AddRange(this.questSlideBefore);
        
        // List order sets the slide order: leading frame objects, then table rows, then trailing
        // frame objects.
        var children = tableStageList.GetChildList();
        foreach (var child in children)
        {
            list.Add(child.gameObject);
        }

        list.AddRange(this.questSlideAfter);
        
        yield return RsUtil.StartCoroutineSafe(this, base.SwitchOut(list, toRightPage, isNoTime));
    }
    
    private IEnumerator DelayReposition(bool toRightPage, bool isNoTime)
    {
        // Waits one frame before reading the table's children.
        yield return null;

        List<Transform> objList = new List<Transform>();
        int childCount = tableStageList.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            objList.Add(tableStageList.transform.transform.GetChild(i));
        }

        // Child names must parse as integers or int.Parse throws. The sort is numeric, so "2"
        // comes before "10".
        objList.Sort((obj1, obj2) => int.Parse(obj1.name) - int.Parse(obj2.name));

        foreach (var obj in objList)
        {
            // Moving each child to the last sibling slot in sorted order leaves the hierarchy in
            // numeric order.
            obj.SetSiblingIndex(childCount - 1);
        }

        tableStageList.repositionNow = true;

        yield return null;

        if (objList.Count > 0 && objList[0].GetComponent<UIPartsStageListNewItem>() != null)
        {
        }

        yield return null;

        scrollStageList.ResetPosition();

        int gridIndex = 0;
        // Integer division, so totalStageNum must be nonzero: 12 missions over 4 stages gives 3
        // per stage.
        int missionNumByQuest = totalMissionNum / totalStageNum;
        gridIndex = nowStageIndex * (missionNumByQuest);
        // Each earlier stage adds a 130 header plus 90 per mission, with 20 more when any precede
        // it: stage index 2 with 3 missions gives 2*(130+270)+20 = 820.
        int questHeight = nowStageIndex * (130 + (missionNumByQuest * 90));
        if (nowStageIndex > 0)
        {
            questHeight += 20;
        }

        float moveY = questHeight;

        scrollStageList.MoveRelative(new Vector3(0, moveY, 0));

        foreach (Transform obj in tableStageList.GetChildList())
        {
            // Resets x to 0 before the slide-in animations start.
            obj.localPosition = new Vector2(0, obj.localPosition.y);
        }
        IsInitialized = true;

        yield return null;
        yield return null;
        yield return null;

        int idx = 0;
        // Each frame object is returned to its recorded position before sliding in.
        for(int i  = 0; i < questSlideBefore.Count; i++)
        {
            questSlideBefore[i].transform.localPosition = posSlideBefore[i];
            SlideIn(questSlideBefore[i], idx++, toRightPage, isNoTime);
        }

        // Starts four entries before the current grid index, so gridIndex 6 gives start 2. The
        // break after i exceeds start+8 limits this to at most 10 rows.
        int start = Mathf.Max(0, gridIndex -4);
        List<Transform> transList = tableStageList.GetChildList();
        for(int i  = start; i < transList.Count; ++i)
        {
            SlideIn(transList[i].gameObject, idx++, toRightPage, isNoTime);

            if (i > start + 8)
                break;
        }

        for(int i  = 0; i < questSlideAfter.Count; i++)
        {
            questSlideAfter[i].transform.localPosition = posSlideAfter[i];
            SlideIn(questSlideAfter[i], idx++, toRightPage, isNoTime);
        }
    }

    protected virtual void OnClick_Mission(uQuestStageListData uStageData, uQuestMissionListData uMissionData)
    {

    }
}
