/*
 * Shows one rarity row of a decomposition confirmation list. Callers fill Rare, UseNum and
 * GetText, then call SetLayout, which writes them to the toggle group, count label and item label,
 * using Rare directly as the toggle index.
 */
using UnityEngine;

public class UIPartsSmithDecompoConfirmArmsRarelity : UIListEvenOrOdd
{
    [SerializeField]
    private UIToggleGroup toggleRarelity;   // レアリティ
    [SerializeField]
    private UILabel       labelUseNum;      // レア消費個数
    [SerializeField]
    private UILabel       labelGenerateItem; // レア獲得素材

    public int  Rare;                // レアリティ
    public int  UseNum;            // 消費個数
    public string GetText;               // 獲得アイテム
    
    /// <summary>
    /// Sets the layout.
    /// </summary>
    public void       SetLayout() {
        this.toggleRarelity.indexValue = this.Rare;
        // A UseNum of 5 displays as x5.
        this.labelUseNum.text = string.Format( "x{0}",this.UseNum );        // 消費数
        this.labelGenerateItem.text = this.GetText;
    }
}
