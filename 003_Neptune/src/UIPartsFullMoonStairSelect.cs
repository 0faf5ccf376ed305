/*
 * Drives the stair-choice screen shown before a climb. StartAnimation fills in the current floor,
 * the tier rewards and the clear-reward item. Near the last normal quest it removes the stair
 * choices and rooms that cannot be used, then sets the hint text and plays the intro animation.
 * Clicks are ignored until the animation's time has passed. After that, each stair choice ends the
 * screen through the same callback, and the reward button opens the clear-reward list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPartsFullMoonStairSelect : MonoBehaviour
{
    private List<uFullMoonQuestReward> RewardList;

    [SerializeField]
    private AnimationTransformController animController;

    [SerializeField]
    private UILabel nowFloor;

    [SerializeField]
    private UILabel clearReward;

    [SerializeField]
    private UITexture rewardIcon;

    [SerializeField]
    private UIPartsFullMoonRewardStatus rewardItemList;

    [SerializeField]
    private GameObject[] chice;

    [SerializeField]
    private UILabel nextFloorInfoLabel;

    public float waitTimeAfterClick = 0.3f;

    public float fadeOutTime = 0.5f;

    private Action callBack;

    private int beforeFloor;

    private int afterFloor;

    /// <summary>
    /// Set by co_selectStartAnim once the intro finishes; every click handler checks it first.
    /// </summary>
    private bool isReady;

    public AnimationTransformController AnimController
    {
        get
        {
            return this.animController;
        }
    }

    public void StartAnimation(int currentFloor, List<uFullMoonQuestReward> rewardList, Action callBack)
    {
        this.callBack = callBack;
        this.RewardList = rewardList;
        this.beforeFloor = currentFloor;
        // maxClimb is how many floors the player may climb at most. It defaults to 3 and is reduced
        // near the last normal quest.
        int maxStair = UIFullMoon.MaxFloor();
        int maxClimb = 3;
        this.nowFloor.text = currentFloor.ToString();
        UIFullMoon.SetReward(this.rewardItemList);
        // Only the first clear reward (index 0) is shown; if it or its item data is missing, the
        // label stays empty and no icon is loaded.
        ExtendRewardData questClearReward = UIFullMoon.GetQuestClearReward(0);
        ItemData itemData = (questClearReward == null) ? null : masterDataManager.Instance.GetItemData(questClearReward.AssetValue);
        this.clearReward.text = string.Empty + ((itemData == null) ? string.Empty : itemData.ItemTitle);
        if(itemData)
        {
            // The icon arrives later; the delegate assigns it whenever loading completes.
            RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemData.ItemId, delegate (Texture2D x)
            {
                this.rewardIcon.mainTexture = x;
            });
        }
        int selectQuestId = masterDataManager.questWork.SelectQuestId;
        int normalLastQuestId = UIFullMoon.NormalLastQuestId;
        // Example: with NormalLastQuestId 100, quest 99 leaves two steps and removes the middle
        // choice and room, while quest 100 leaves one step and removes the two outer ones.
        if (selectQuestId == normalLastQuestId - 1)
        {
            maxClimb = 2;
            UnityEngine.Object.Destroy(this.chice[1]);
            for (int i = 0; i < this.animController.objList.Length; i++)
            {
                // Entries may be null and are skipped before their names are read.
                if (this.animController.objList[i] == null)
                {
                    continue;
                }
                if (this.animController.objList[i].name == "Room_Center")
                {
                    UnityEngine.Object.Destroy(this.animController.objList[i].gameObject);
                }
            }
        }
        else if (selectQuestId == normalLastQuestId)
        {
            maxClimb = 1;
            UnityEngine.Object.Destroy(this.chice[0]);
            UnityEngine.Object.Destroy(this.chice[2]);
            for (int i = 0; i < this.animController.objList.Length; i++)
            {
                if (this.animController.objList[i] == null)
                {
                    continue;
                }
                string roomName = this.animController.objList[i].name;
                if (roomName == "Room_Right" || roomName == "Room_Left")
                {
                    UnityEngine.Object.Destroy(this.animController.objList[i].gameObject);
                }
            }
        }
        // A single remaining step means this climb finishes the normal stages, so the hint says so
        // instead of showing a count.
        if(maxClimb != 1)
        {
            this.nextFloorInfoLabel.text = "最大で現在の階層から" + maxClimb + "階層上へ行く事ができます！";
        }
        else
        {
            this.nextFloorInfoLabel.text = "この階段を登れば通常ステージクリアです！";
        }
        RsGUIManager instance = RsSingleton<RsGUIManager>.Instance;
        // The coroutine runs on the GUI manager rather than on this object.
        RsUtil.StartCoroutineSafe(instance, this.co_selectStartAnim());
    }

    private IEnumerator co_selectStartAnim()
    {
        this.animController.AnimationSequence();
        // Waits for the controller's own Time, so input opens only after the sequence has played.
        yield return new WaitForSeconds(this.animController.Time);
        this.isReady = true;
        yield break;
    }

    private void OnClick_Left()
    {
        if (!this.isReady)
        {
            return;
        }
        // Left, Center and Right all end the same way; the callback does not learn which stair was
        // picked.
        this.EndCallBack();
    }

    private void OnClick_Center()
    {
        if (!this.isReady)
        {
            return;
        }
        this.EndCallBack();
    }

    private void OnClick_Right()
    {
        if (!this.isReady)
        {
            return;
        }
        this.EndCallBack();
    }

    private void OnClick_reward()
    {
        if (!this.isReady)
        {
            return;
        }
        UIFullMoon.OnClick_ClearRewardList();
    }

    private void EndCallBack()
    {
        if (this.callBack != null)
        {
            this.callBack();
        }
    }
}
