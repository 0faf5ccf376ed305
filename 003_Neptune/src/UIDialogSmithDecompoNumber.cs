/*
 * Lets the player pick how many of each divide-category item to break down, and shows the mana
 * that choice would give. Init waits for the user item list to load. It then builds one
 * UIPartsItemNum row per divide-category item definition, ordered by descending Priority, and
 * resets the shared smithWork.decompositionData map with a zero count for every owned
 * divide-category user item. Each row reports count changes through ItemNumChanged. That method
 * writes the count into the shared map, turns the OK toggle on while any count is non-zero, and
 * recomputes the total mana. OnClick_OK opens the decomposition confirm dialog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIDialogSmithDecompoNumber : UIDialog
{
    [SerializeField] private UICompositeToggle toggleDivide = null;
    [SerializeField] private UIViewUserSummary userSummary = null;
    [SerializeField] private GameObject ItemPrefab = null;
    [SerializeField] private UIGrid gridItemList = null;
    [SerializeField] private UIAutoTable autoTable = null;
    [SerializeField] private UICompositeToggle Toggle_OkBtn = null;
    [SerializeField] private UILabel labelGenerateMana = null;
    [SerializeField] private GameObject dummydata = null;
    [SerializeField] private List<UILabel> labelLimitAlertList = null;
    [SerializeField] private UICanvasWidgetBase canvasAnim = null;
    [SerializeField] private UIPanel footer = null;

    private UIPartsCommonBack commonBack;

    protected override IEnumerator Init()
    {
        canvasAnim.CanvasIn();

        // Waits one frame at a time until UserItemList is non-null, because the category lookups
        // below read from it; there is no timeout.
        while (masterDataManager.Instance.UserItemList == null)
        {
            yield return null;
        }

        var userItemList = masterDataManager.Instance.GetUserItemCategoryList(ItemData.eItemCategory.DIVIDE);
        var itemDataList = masterDataManager.Instance.GetItemCategoryList(ItemData.eItemCategory.DIVIDE);

        commonBack = UIPartsCommonBack.Create(footer, false, null);
        commonBack.isDialog = true;

        // Sorts by descending Priority, so priorities 5, 9 and 1 give rows in the order 9, 5, 1.
        // Equal priorities return 0, and List.Sort is not stable, so their relative order is not
        // fixed.
        itemDataList.Sort((idx, idy) =>
        {
            if (idx.Priority > idy.Priority)
            {
                return -1;
            }
            if (idx.Priority < idy.Priority)
            {
                return 1;
            }
            return 0;
        });

        foreach (ItemData itemData in itemDataList)
        {
            GameObject go = Instantiate(ItemPrefab);
            UIPartsItemNum parts = go.GetComponent<UIPartsItemNum>();
            uUserItemListData userItem = masterDataManager.Instance.GetUserItem(itemData.ItemId);

            // An owned item with life above zero is bound by its userItemId. Any other item,
            // whether not owned or with life of zero or less, is bound by the definition's ItemId
            // with life 0, so it still appears as a row.
            if (userItem != null && userItem.itemLife > 0)
            {
                parts.UserItemId = userItem.userItemId;
                parts.Num = 0;
                parts.ItemLife = userItem.itemLife;
            }
            else
            {
                parts.ItemId = itemData.ItemId;
                parts.Num = 0;
                parts.ItemLife = 0;
            }

            // Every row starts at 0 and reports each later change back through this callback.
            parts.NumChangedCallback = ItemNumChanged;

            RsUtil.Attach(go, autoTable);
        }

        if (labelGenerateMana != null)
        {
            labelGenerateMana.text = "0";
        }

        // Clearing and re-seeding stops counts from a previous visit carrying over. The keys cover
        // every owned divide item, including those with life 0. Add throws on a duplicate key, so
        // the user item list must not repeat a userItemId.
        DecompositionData decompositionData = masterDataManager.smithWork.decompositionData;
        decompositionData.Clear();
        foreach (uUserItemListData userItem in userItemList)
        {
            decompositionData.materialUserItemMap.Add(userItem.userItemId, 0);
        }

        // Asks the table to reposition, then waits one frame so the layout runs once; disabling
        // the table afterwards stops any further repositioning.
        autoTable.repositionNow = true;
        yield return null;

        autoTable.enabled = false;
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnShown()
    {
        base.OnShown();

        RsUtil.StartCoroutineSafe(this, StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        var userItemList = masterDataManager.Instance.GetUserItemCategoryList(ItemData.eItemCategory.DIVIDE);
        userItemList = userItemList.FindAll(x => x.itemLife > 0);

        yield return RsUtil.StartCoroutineSafe(this, canvasAnim.FadeIn(false));
    }

    protected override void OnHidden()
    {
        base.OnHidden();
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    // 分解する
    private void OnClick_OK()
    {
        RsGUIManager.ReqDialog("Smith/UIDialogSmithDecompoConfirm", true, null, null, false);
    }

    // 数値が変わっている
    public void ItemNumChanged(int userItemId, int num)
    {
        DecompositionData decompositionData = masterDataManager.smithWork.decompositionData;
        // Uses the indexer, so an unseen userItemId is added instead of throwing.
        decompositionData.materialUserItemMap[userItemId] = num;

        bool toggleIsActive = false;
        // A non-zero count alone is enough to enable OK. Only when a count drops to 0 is the whole
        // map scanned for any other non-zero entry.
        if (num == 0)
        {
            foreach (var materialUserItemId in decompositionData.materialUserItemMap.Keys)
            {
                if (decompositionData.materialUserItemMap[materialUserItemId] != 0)
                {
                    toggleIsActive = true;
                }
            }
        }
        else
        {
            toggleIsActive = true;
        }

        if (toggleIsActive == false)
        {
            // 分解ボタンが押せないようにする
            Toggle_OkBtn.booleanValue = false;
        }
        else
        {
            Toggle_OkBtn.booleanValue = true;
        }

        // The total is the sum over the map of count × EffectValue of each item. For example, 3 of
        // an item worth 50 plus 2 of an item worth 120 gives 390, and N0 adds thousands separators
        // to larger values. Zero-count entries are still looked up, so every key must resolve to
        // both a user item and its item data.
        int total = 0;
        foreach (KeyValuePair<int, int> pair in masterDataManager.smithWork.decompositionData.materialUserItemMap)
        {
            uUserItemListData userItemData = masterDataManager.Instance.GetUserItemByUserItemId(pair.Key);
            ItemData itemData = masterDataManager.Instance.GetItemData(userItemData.itemId);

            total += pair.Value * itemData.EffectValue;
        }

        labelGenerateMana.text = string.Format("{0:N0}", total);
    }
}
