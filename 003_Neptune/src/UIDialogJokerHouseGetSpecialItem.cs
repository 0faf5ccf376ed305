/*
 * Shows a special reward: Boot loads the item image asynchronously into the texture by category
 * and id and sets the name label, and closing plays the cancel sound and hides the glow before the
 * usual back handling.
 */
using UnityEngine;

public class UIDialogJokerHouseGetSpecialItem : UIDialog
{
    [SerializeField]
    private UITexture specialRewardItemTex;
    [SerializeField]
    private UILabel specialRewardItemLabel;
    [SerializeField]
    private GameObject rewardItemGlow;

    public void Boot(int itemId = 0, masterDataManager.eAssetCategory category = masterDataManager.eAssetCategory.NONE, string itemName = "")
    {
        AssetSupport.LoadImageAsync(this.specialRewardItemTex, category, itemId, 0, true);
        this.specialRewardItemLabel.text = itemName;
    }

    public void OnClick_Close()
    {
        SoundManager.SePlay(SoundManager.SE_ID._CANCEL, 1f, false);
        this.rewardItemGlow.SetActive(false);
        OnClick_BackButton();
    }
}
