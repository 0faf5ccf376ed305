/*
 * Box gacha item cell. SetItem fills it from an APIResponseGachaBoxItem: the first reward asset,
 * the remaining count over the stock, a got marker and a panel sprite chosen by pickup. It is a
 * coroutine that finishes in its first step.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class UIPartsGachaAvalonWar : UIParts
{
    [SerializeField] private UIViewAssetSummary assetSummary;
    [SerializeField] private UISprite spritePanel;
    [SerializeField] private UISprite spriteGot;
    [SerializeField] private UILabel labelHas;
    [SerializeField] private UILabel labelMax;

    public int hasNum;
    public int maxNum;

    public IEnumerator SetItem(APIResponseGachaBoxItem item)
    {
        // The summary is zeroed first so an item without rewards shows no asset rather than the
        // previous one.
        if (assetSummary != null)
        {
            assetSummary.AssetCategoryId = 0;
            assetSummary.AssetValue = 0;
            assetSummary.AssetNum = 0;
        }

        List<uGachaAsset> rewardList = item.rewardList;
        // Only the first reward is shown when the list holds several.
        if (rewardList != null && 0 < rewardList.Count)
        {
            assetSummary.AssetCategoryId = rewardList[0].assetCategoryId;
            assetSummary.AssetValue = rewardList[0].assetValue;
            assetSummary.AssetNum = rewardList[0].assetNum;
        }

        hasNum = item.cnt;
        maxNum = item.storeNum;

        // The label shows what remains, clamped at zero: cnt 3 and storeNum 5 give "2" and "／5",
        // and cnt 6 gives "0".
        int rest = Mathf.Max(0, maxNum - hasNum);

        if (labelHas != null)
        {
            labelHas.text = rest.ToString();
        }

        if (labelMax != null)
        {
            labelMax.text = string.Format("／{0}", maxNum);
        }

        // The got marker shows once hasNum reaches maxNum; a storeNum of 0 always counts as got.
        bool isGot = maxNum <= hasNum;

        if (spriteGot != null)
        {
            spriteGot.gameObject.SetActive(isGot);
        }

        if (spritePanel != null)
        {
            // Pickup items use the "Rainbow" panel sprite and others "Normal".
            string spriteName = string.Format("Gacha_AvalonWar01_Panel_{0}", (item.isPickup) ? "Rainbow" : "Normal");
            spritePanel.spriteName = spriteName;
        }

        yield break;
    }
}
