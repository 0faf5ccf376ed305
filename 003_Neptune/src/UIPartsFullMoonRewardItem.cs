/*
 * Sets up one row of the floor reward list: a floor label, a reward text built from asset
 * category, value and count, and a grey-out toggle for cleared floors. UIPartsFullMoonRewardList
 * shifts the children of NestOffsetTarget sideways when it applies its list.
 */
using UnityEngine;

public class UIPartsFullMoonRewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel floorLabel;

    [SerializeField]
    private UILabel itemLabel;

    [SerializeField]
    public UITexture itemIconTexture;

    [SerializeField]
    private UICompositeToggle toggleClearedGlay;

    [SerializeField]
    private UICompositeToggle toggleFloorLabel;

    [SerializeField]
    private UICompositeToggle toggleRewardLabel;

    [SerializeField]
    private Transform m_NestOffsetTarget;

    public Transform NestOffsetTarget
    {
        get
        {
            return this.m_NestOffsetTarget;
        }
    }

    public void Initialize(int floorNum, masterDataManager.eAssetCategory assetCategoryId, int assetValue, int assetNum, bool isCleared)
    {
        this.floorLabel.text = string.Concat(new object[]
        {
            string.Empty,
            floorNum,
            "階"
        });
        string empty = string.Empty;
        // The reward text joins the asset name and its quantity. Each toggle may be unassigned, so
        // each is checked before it is used.
        empty = AssetSupport.GetAssetNameAndNum(assetCategoryId, assetValue, assetNum);
        if (this.toggleFloorLabel)
        {
            UISupporter.SetToggleLabel(this.toggleFloorLabel, floorNum + "階");
        }
        if (this.toggleRewardLabel)
        {
            UISupporter.SetToggleLabel(this.toggleRewardLabel, empty);
        }
        if (this.toggleClearedGlay)
        {
            // isCleared switches the row to its cleared look.
            this.toggleClearedGlay.SetBooleanValue(isCleared);
        }
    }

    private void Awake()
    {
    }

    private void OnDestroy()
    {
        // Clears the icon reference when the row is destroyed.
        this.itemIconTexture.mainTexture = null;
    }
}
