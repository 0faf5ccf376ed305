/*
 * Extends the item summary with use, owned and gain count labels. Setting UseItemNum or GetItemNum
 * redraws all three through addApplyParam, and each shown count is capped for display by
 * ConvNumItemMax with DispNumMax.
 */
using UnityEngine;

public class UIPartsItemIconBlockSummary : UIViewItemSummary
{
		[SerializeField]
		private UILabel labelUseNumView;
		[SerializeField]
		private UILabel labelOwnedNumView;
		[SerializeField]
		private UILabel labelUseNumViewDecompo;
		public UIButtonTween buttonItem;

		// Use N / Owned M のように表示するか
		public bool isUseLabel = false;
	
		private int _useItemNum = 0; // 使用する数
		private int _getItemNum = 0; // 取得する数
		public bool isOwnedLabel = true; // 所持する数を表示

		public int UseItemNum {
				get {
						return _useItemNum;
				}
				set {
						// The labels are redrawn even when the value is unchanged, so assigning
						// the same number refreshes them after OwnedNum has changed.
						if (_useItemNum != value) {
								_useItemNum = value;
						}
						addApplyParam ();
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
						addApplyParam ();
				}
		}
		public int DispNumMax = 999; // 表示用

		private void addApplyParam ()
		{
				// With isOwnedLabel false, the owned label is hidden. When it is shown, the count
				// turns yellow if more would be used than are owned.
				if (labelOwnedNumView && isOwnedLabel) {
						if (OwnedNum < UseItemNum) {
								labelOwnedNumView.text = "所持 [ffff00]" + NumberDisp.Instance.ConvNumItemMax (OwnedNum, DispNumMax);
						} else {
								labelOwnedNumView.text = "所持 " + NumberDisp.Instance.ConvNumItemMax (OwnedNum, DispNumMax);
						}
				} else if (labelOwnedNumView) {
						labelOwnedNumView.gameObject.SetActive (false);
				}
		
				// When isUseLabel is set, the use count goes to its own label beside the owned one.
				if (labelUseNumView && isUseLabel) {
						labelUseNumView.gameObject.SetActive (true);
						if (OwnedNum < UseItemNum) {
								labelUseNumView.text = "使用 [ffff00]" + NumberDisp.Instance.ConvNumItemMax (UseItemNum, DispNumMax);
						} else {
								labelUseNumView.text = "使用 " + NumberDisp.Instance.ConvNumItemMax (UseItemNum, DispNumMax);
						}
				}

				// A gain count of zero or less leaves the decompose label untouched rather than
				// clearing it.
				if (labelUseNumViewDecompo && GetItemNum > 0) {
						labelUseNumViewDecompo.text = "x" + NumberDisp.Instance.ConvNumItemMax (GetItemNum, DispNumMax);
				}
		}


		private void OnLongTap ()
		{
				UIDialogItemDetail cpdetail = RsGUIManager.ReqDialog<UIDialogItemDetail> ("UIDialogItemDetail", true);
				cpdetail.ItemId = this.ItemId;
		}


}
