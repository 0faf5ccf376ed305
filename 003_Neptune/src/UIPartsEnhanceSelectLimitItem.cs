/*
 * Item summary for choosing enhancement materials that shows owned and used counts. Setting either
 * count always redraws the labels, even when the value is unchanged.
 */
using UnityEngine;

// 強化合成素材選択系アイテム
public class UIPartsEnhanceSelectLimitItem : UIViewItemSummary {
	[SerializeField]
	private UILabel labelUseNumView;
	[SerializeField]
	private UILabel labelUseNumViewAllTime;

	[SerializeField]
	private UILabel labelOwnedNumView;

	[SerializeField]
	private UISprite spriteHideBg;

	private int _useItemNum = 0;
	private int _getItemNum = 0;
	public bool isOwnedLabel = true;
	public bool isUseLabel = true;
	public int DispNumMax = 999;

	/// <summary>
	/// The setter calls addApplyParam even when the value did not change, so the labels refresh on
	/// every assignment.
	/// </summary>
	public int UseItemNum { 
		get {
			return _useItemNum;
		}
		set {
			if (_useItemNum != value) {
				_useItemNum = value;
			}
			addApplyParam();
		}
	}
	public int GetItemNum { 
		get {
			return _getItemNum;
		}
		set {
			if (_getItemNum != value) {
				_getItemNum = value;
			}
			addApplyParam();
		}
	}

	private void addApplyParam() { 
		if (labelOwnedNumView && isOwnedLabel) {
			labelOwnedNumView.gameObject.SetActive(true);
			// Example: OwnedNum 3 and UseItemNum 5 print the owned count in red and show
			// spriteHideBg; 5 and 5 do neither. Counts are capped by DispNumMax through
			// ConvNumItemMax.
			if (this.OwnedNum < this.UseItemNum) {
				labelOwnedNumView.text = "所持 [ff3366]" + NumberDisp.Instance.ConvNumItemMax(OwnedNum, DispNumMax);
				spriteHideBg.gameObject.SetActive(true);
			} else {
				labelOwnedNumView.text = "所持 " + NumberDisp.Instance.ConvNumItemMax(OwnedNum, DispNumMax);
				spriteHideBg.gameObject.SetActive(false);
			}

		} else {
			// Runs when labelOwnedNumView is missing as well, so the label is hidden only when it
			// is assigned.
			if (labelOwnedNumView) {
				labelOwnedNumView.gameObject.SetActive(false);
			}
		}

		if (labelUseNumView && isUseLabel) {

			if (isUseLabel) {
				labelUseNumView.gameObject.SetActive(true);
				labelUseNumView.text = "[ffff00]×" + NumberDisp.Instance.ConvNumItemMax(this.UseItemNum, DispNumMax);
			} else {
				labelUseNumView.gameObject.SetActive(false);
			}


		}

		// This label is updated regardless of isUseLabel.
		if (labelUseNumViewAllTime) {
            labelUseNumViewAllTime.text = "[ffff00]×" + NumberDisp.Instance.ConvNumItemMax(this.UseItemNum, DispNumMax);
		}
    }

    // アイテム使用する場合ロングタップで詳細
    private void OnLongTap()
	{
		// A long tap opens the item detail dialog for this item's id.
		UIDialogItemDetail dialog = RsGUIManager.ReqDialog<UIDialogItemDetail>("UIDialogItemDetail");
		dialog.ItemId = this.ItemId;
	}


}
