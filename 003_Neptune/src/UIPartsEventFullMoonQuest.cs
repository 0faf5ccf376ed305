/*
 * Sets a composite toggle's boolean from UIFullMoon.IsExtraStage(), so the background follows the
 * extra-stage state. rewardList is exposed but not used here.
 */
using UnityEngine;

public class UIPartsEventFullMoonQuest : UIPartsEventQuestBase {
    public UIPartsFullMoonRewardStatus rewardList; //報酬リスト

    [SerializeField]
    UICompositeToggle toggleFullmoonBackground; //背景のトグルスイッチ

    /// <summary>
    /// トグルの背景を更新
    /// </summary>
    public void ChangeObjectBackground()
    {
        if(toggleFullmoonBackground)
        {
            toggleFullmoonBackground.SetBooleanValue(UIFullMoon.IsExtraStage());
        }
    }
}
