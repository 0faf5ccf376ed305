/*
 * Shows the result after a stair climb: the new total floor, one row per floor reward, refreshed
 * AP and rank panels, then an intro animation. Floors are derived from quest ids offset by
 * UIFullMoon.FloorCount. Once waitTime has passed, either button plays a sound, reports where to
 * go through the callback and destroys this screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class UIPartsFullMoonStairSelectResult : MonoBehaviour
{
    public enum ActionType
    {
        GO_EVENT_TOP,
        GO_QUEST_TOP
    }

    [SerializeField]
    private AnimationTransformController animController;

    [SerializeField]
    private TextMeshPro textStageTitle;

    [SerializeField]
    private TextMeshPro textFloorTitle;

    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private UIPartsStatusRank partsRank;

    [SerializeField]
    private UIPartsStatusAP partsAP;

    [SerializeField]
    private float waitTime;

    private Action<UIPartsFullMoonStairSelectResult.ActionType> callBack;

    private bool isReady;

    /// <summary>
    /// Rows created in StartAnimation are appended here; the list is not cleared, so a second call
    /// adds more rows.
    /// </summary>
    [SerializeField]
    private List<UIPartsFullMoonResultItem> rewardItems = new List<UIPartsFullMoonResultItem>();

    public AnimationTransformController AnimController
    {
        get
        {
            return this.animController;
        }
    }

    public void StartAnimation(List<uQuestRewardListData> rewardList, Action<UIPartsFullMoonStairSelectResult.ActionType> callBack)
    {
        this.callBack = callBack;

        int currentFloor = masterDataManager.questWork.SelectQuestId;
        int afterFloor = masterDataManager.questWork.WarpAfterQuestId;
        int beforeFloor = UIFullMoon.FloorCount;
        // The total floor is the floor count before the climb plus the quest ids jumped; for
        // example FloorCount 10 with quest 1005 warping to 1008 gives 13.
        int currentTotalFloorNum = beforeFloor + (afterFloor - currentFloor);
        LogHelper.LogWarning("### FullMoon Before Floor : " + beforeFloor + "    afterFloor : " + currentTotalFloorNum);

        foreach (uQuestRewardListData item in rewardList)
        {
            if (item == null)
            {
                continue;
            }
            UIPartsFullMoonResultItem item2 = RsGUIManager.CreateUI<UIPartsFullMoonResultItem>("FullMoon/UIPartsFullMoonResultItem", this.grid, true);
            this.rewardItems.Add(item2);
            // Each reward's floor uses the same offset: in that example primaryId 1006 maps to
            // floor 11.
            int floor = beforeFloor + (item.primaryId - currentFloor);
            item2.Initialize(floor, item.assetValue);
        }
        // Reposition runs after every row has been added so the grid lays them all out, then the
        // scroll view is reset to match.
        this.grid.Reposition();
        this.scrollView.ResetPosition();
        // The climb shown in brackets is clamped to 1 to 3; in the example 13 - 10 gives +3, and a
        // warp to the same quest still shows +1.
        int rp = Mathf.Clamp(currentTotalFloorNum - beforeFloor, 1, 3);
        textStageTitle.text = "通常ステージ";
        textFloorTitle.text = string.Format("{0}階(+{1})", currentTotalFloorNum, rp);
        if (this.partsAP)
        {
            this.partsAP.UpdateStatusAP();
        }
        if (this.partsRank)
        {
            this.partsRank.UpdateStatusRank();
        }

        RsGUIManager instance = RsSingleton<RsGUIManager>.Instance;
        RsUtil.StartCoroutineSafe(instance,co_selectStartAnim());
    }

    private IEnumerator co_selectStartAnim()
    {
        this.animController.AnimationSequence();
        yield return new WaitForSeconds(this.waitTime);
        this.isReady = true;
        yield break;
    }

    private void OnClick_Quest()
    {
        if (!this.isReady)
        {
            return;
        }
        SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
        if (this.callBack != null)
        {
            this.callBack(UIPartsFullMoonStairSelectResult.ActionType.GO_QUEST_TOP);
        }
        // The callback runs before the screen is destroyed, and the screen closes even when no
        // callback is set.
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void OnClick_Top()
    {
        if (!this.isReady)
        {
            return;
        }
        SoundManager.SePlay(SoundManager.SE_ID._ACCEPT, 1f, false);
        if (this.callBack != null)
        {
            this.callBack(UIPartsFullMoonStairSelectResult.ActionType.GO_EVENT_TOP);
        }
        UnityEngine.Object.Destroy(base.gameObject);
    }
}
