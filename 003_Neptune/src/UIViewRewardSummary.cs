/*
 * Shows one reward row: item icon, item name and count. Assigning RewardData stores it and redraws
 * at once through the virtual ApplyParam, which subclasses may extend.
 */
using UnityEngine;


public class UIViewRewardSummary : UnityEngine.MonoBehaviour
{
    [SerializeField]
    protected UITexture textureItem;             //	アイテム画像

    [SerializeField]
    protected UILabel labelRewardName;              // 	報酬名

    [SerializeField]
    protected UILabel labelItemNum;              // 	所有数数字

    [SerializeField]
    protected uRewardListData _rewardData;



    //============================================================
    public uRewardListData RewardData
    {
        get
        {
            return _rewardData;
        }
        set
        {
            _rewardData = value;
            this.ApplyParam();
        }
    }

    //============================================================

    /// <summary>
    /// UI にデータを反映させる
    /// </summary>
    protected virtual void ApplyParam()
    {
        // アイテムのアイコン
        if (this.textureItem)
        {
            // AssetValue is used as the item id both for the icon load and for the name lookup;
            // the icon is set when the load completes.
            RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(this.RewardData.AssetValue, (x) =>
            {
                this.textureItem.mainTexture = x;
            });
        }

        //報酬名

        if (this.labelRewardName)
        {
            this.labelRewardName.text = masterDataManager.Instance.GetItemData(this.RewardData.AssetValue).ItemTitle;
        }

        // アイテム個数
        if (this.labelItemNum)
        {
            // e.g. AssetNum 5 shows "×5".
            this.labelItemNum.text = "×" + this.RewardData.AssetNum;
        }
    }
}
