/*
 * Fills one reward row on the stair-select result screen. The caption is the cleared floor number
 * with a fixed suffix, and the label is the item title looked up by id. The icon loads
 * asynchronously and is assigned when it arrives, and OnDestroy drops the texture reference.
 */
using UnityEngine;

public class UIPartsFullMoonResultItem : MonoBehaviour
{
    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UILabel itemName;

    [SerializeField]
    private UITexture itemIcon;

    public UIPartsFullMoonResultItem()
    {
    }

    public void Initialize(int floor, int itemId)
    {
        ItemData itemData = masterDataManager.Instance.GetItemData(itemId);
        title.text = string.Concat(new object[]
        {
            string.Empty,
            floor,
            "階クリア報酬"
        });
        itemName.text = string.Empty + itemData.ItemTitle;
        RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemId, delegate(Texture2D x)
        {
            this.itemIcon.mainTexture = x;
        });
    }

    private void OnDestroy()
    {
        if (this.itemIcon != null && this.itemIcon.mainTexture != null)
        {
            this.itemIcon.mainTexture = null;
        }
    }
}
