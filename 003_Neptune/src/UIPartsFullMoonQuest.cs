/*
 * Fills the quest status panel in one of two layouts. Both initializers refresh AP and rank and
 * show progress as a bar and a whole percentage. The normal layout puts the current floor in the
 * quest label, shows the reach reward and blanks the extra count. The extra layout puts the loop
 * count in the quest label, blanks the reward text and shows a drop item total. Every reference is
 * null-checked, so a prefab may leave any of them unset.
 */
using UnityEngine;
using TMPro;

public class UIPartsFullMoonQuest : MonoBehaviour {

    [SerializeField]
    private UIPartsStatusAP statusAP;
    [SerializeField]
    private UIPartsStatusRank statusRank;

    [SerializeField]
    private UIProgressBar progress;
    [SerializeField]
    private UILabel progressLabel;

    //通常時
    [SerializeField]
    private TextMeshPro questLabel;
    [SerializeField]
    private UILabel rewardLabel;

    //エキストラ時
    [SerializeField]
    private UILabel rewardNumLabel;
    
    //ノーマル初期化
    public void InitializeNormal(float progress, int nowFloor)
    {
        if (statusAP)
        {
            statusAP.UpdateStatusAP();
        }

        if (statusRank)
        {
            statusRank.UpdateStatusRank();
        }
        
        if (this.progress)
        {
            this.progress.value = progress;
        }

        if (progressLabel)
        {
            // The value is floored, not rounded. For example, progress 0.756 gives 75.6, which
            // shows as "75".
            progressLabel.text = Mathf.FloorToInt(progress * 100).ToString();
        }

        if (questLabel)
        {
            LogHelper.Log("Initialize Normal Floor Num : " + nowFloor);
            questLabel.text = nowFloor.ToString();
        }

        if (rewardLabel)
        {
            ExtendRewardData getRewardData = UIFullMoon.GetQuestClearReward(0);//エクストラは必ず0
            // The reward text names the floor after the current one. For example, nowFloor 4 shows
            // "5階到達報酬 " followed by the item title.
            int totalFloorCount = nowFloor + 1;

            //エクストラの報酬がNULLの時は強制的にエクストラ解放が最大階層
            if(getRewardData == null)
            {
                rewardLabel.text = "到達報酬 なし";

            }
            else
            {
                ItemData itemData = masterDataManager.Instance.GetItemData(getRewardData.AssetValue);
            
                rewardLabel.text = totalFloorCount + "階到達報酬 " + itemData.ItemTitle;
            }
        }

        if (rewardNumLabel)
        {
            // Cleared so that text from an earlier extra initialization does not remain on this
            // instance.
            rewardNumLabel.text = string.Empty;
        }
    }

    //エキストラ初期化
    public void InitializeExtra(float progress, int loopCount)
    {
        if (statusAP)
        {
            statusAP.UpdateStatusAP();
        }

        if (statusRank)
        {
            statusRank.UpdateStatusRank();
        }

        if (this.progress)
        {
            this.progress.value = progress;
        }

        if (progressLabel)
        {
            // Same flooring as the normal layout. For example, 0.999 shows "99", and only 1.0
            // shows "100".
            progressLabel.text = Mathf.FloorToInt(progress * 100).ToString();
        }
        
        if (questLabel)
        {
            LogHelper.Log("Initialize Extra Loop Num : " + string.Empty + loopCount);
            questLabel.text = string.Empty + loopCount;
        }

        if (rewardLabel)
        {
            // Blanked because the extra layout shows its reward as a count in rewardNumLabel
            // instead.
            rewardLabel.text = string.Empty;
        }
        
        if (rewardNumLabel)
        {
            // The total comes from UIFullMoon for this loop count and is shown as plain digits.
            int totalLimitDropItem = UIFullMoon.GetTotalLimitDropItem(loopCount);
            rewardNumLabel.text = string.Empty + totalLimitDropItem;
        }
    }

}
