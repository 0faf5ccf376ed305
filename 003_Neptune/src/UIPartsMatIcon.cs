/*
 * Wraps one material icon. The caller sets abilityId and deckIndex, SetValue pushes abilityId into
 * the material summary, and the boolean properties read and write UICompositeToggle state.
 */
using UnityEngine;

public class UIPartsMatIcon : MonoBehaviour
{
    // 表示関連のコンポーネント
    [SerializeField]
    private UIViewMaterialSummary matSummary;          // 表示しているマテリアル
    [SerializeField]
    private UICompositeToggle     cToggleEquip;        // 装備中
    [SerializeField]
    private UICompositeToggle     cToggleSelected;     // 選択されている
    [SerializeField]
    private UICompositeToggle     cToggleDisabled;     // 装着されている
    public  UICompositeToggle     cToggleFlame;

    // 情報
    public int abilityId;   // アビリティデータのId
    public int deckIndex;
    public UIButtonTween button;

    /// <summary>
    /// 設定可能なアイテム以外は設定できないように
    /// </summary>
    public bool iconDisabled
    {
        set
        {
            this.cToggleDisabled.booleanValue = value;
        }
        get
        {
            return this.cToggleDisabled.booleanValue;
        }
    }

    /// <summary>
    /// Backing value for isGrayScale, kept even when no summary is assigned, so the getter returns
    /// the last value set rather than the summary's state.
    /// </summary>
    private bool _isGrayScale;
    /// <summary>
    /// グレースケールモードに
    /// </summary>
    public bool isGrayScale
    {
        set
        {
            _isGrayScale = value;
            if (matSummary)
            {
                if (value)
                    matSummary.isGrayScale = true;
                else
                    matSummary.isGrayScale = false;

            }
        }
        get
        {
            return _isGrayScale;
        }
    }

    public bool iconSelected
    {
        set
        {
            this.cToggleSelected.booleanValue = value;
        }
        get
        {
            return this.cToggleSelected.booleanValue;
        }
    }


    /// <summary>
    /// デッキに装備しているか
    /// </summary>
    public bool iconEquipped
    {
        set
        {
            this.cToggleEquip.booleanValue = value;
        }
        get
        {
            return this.cToggleEquip.booleanValue;
        }
    }

    /// <summary>
    /// The summary picks up abilityId only here; assigning the field alone does not refresh the
    /// displayed material.
    /// </summary>
    public void SetValue()
    {
        matSummary.MaterialId = this.abilityId;
	}
}
