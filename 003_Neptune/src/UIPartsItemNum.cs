/*
 * An item count selector with add, subtract and all/reset buttons. The Num setter updates the
 * label and enables add only below the owned count, subtract only above zero, and all only when at
 * least one is owned. num_max comes from master data when ItemId is set, and ItemLife, set by
 * callers, is what the all button selects. Each button-driven change is reported as (UserItemId,
 * Num) through NumChangedCallback.
 */
using UnityEngine;
using System;

public class UIPartsItemNum : MonoBehaviour
{
	private int num;
		[SerializeField]
		private UIViewItemSummary viewItemSummary;
	
	[SerializeField]
		private UICompactToggle toggleAddButton;
	
	[SerializeField]
		private UICompactToggle toggleSubButton;
		[SerializeField]
		private UICompactToggle toggleAllButton;
	public System.Action<int, int> NumChangedCallback;
		

		[SerializeField]
		private UILabel labelNum;
		[SerializeField]
		private UILabel labelMax;

		[SerializeField]
		private UILabel labelGetNum;

		public int ItemLife;

		private UIDragScrollView _dragScrollView;
		/// <summary>
		/// Stays at 999 until ItemId is assigned.
		/// </summary>
		private int num_max = 999;
	
		


		public UIDragScrollView DragScrollView {
				get {
						_dragScrollView = _dragScrollView ?? GetComponent<UIDragScrollView> ();
						return _dragScrollView;
				}
		}

		public int Num {
				get {
						return num;
				}
				set {
						num = value;
						if ((bool)labelNum) {
								labelNum.text = num.ToString ("D");
						}
					
						if (value >= viewItemSummary.OwnedNum) {
								toggleAddButton.actived = false;
								
						} else {
								toggleAddButton.actived = true;
							
						}
					
					
						if (value <= 0) {
								toggleSubButton.actived = false;
								
						} else {
								toggleSubButton.actived = true;
							
						}
					
					
						if (viewItemSummary.OwnedNum < 1) {
								toggleAllButton.actived = false;
								
						} else {
								toggleAllButton.actived = true;
							
						}
				}
		}


		public int ItemId {
				get {
						return viewItemSummary.ItemId;
				}
				set {
						viewItemSummary.ItemId = value;
						// Reads the item's itemLifeMaxView as the cap, and uses the GetItemData
						// result directly.
						num_max = masterDataManager.Instance.GetItemData (value).itemLifeMaxView;
				}
		}

		public int UserItemId {
				get {
						return viewItemSummary.UserItemId;
				}
				set {
						viewItemSummary.UserItemId = value;
				}
		}

		void OnClick_Add ()
		{
				// Add is bounded by both the display cap and the owned count.
				if (Num < num_max && Num < viewItemSummary.OwnedNum) {
						Num++;
						if ((bool)labelNum) {
								labelNum.text = Num.ToString ("D");
						}
						// Reaching exactly the owned count switches the all button's label to
						// "戻す", so its next press resets the count.
						if ((Num == viewItemSummary.OwnedNum) && (bool)labelMax) {
								labelMax.text = "戻す";
						}
						if (NumChangedCallback != null) {
								NumChangedCallback (UserItemId, Num);
						}
				}
		}

		void OnClick_Sub ()
		{
				if (Num > 0) {
						Num--;
						if ((bool)labelNum) {
								labelNum.text = Num.ToString ("D");
						}
						if (NumChangedCallback != null) {
								NumChangedCallback (UserItemId, Num);
						}
						if ((bool)labelMax) {
								// Any decrement sets the all button's label back to "全て".
								labelMax.text = "全て";
						}
				}
		}

		public void SetItemText (string str)
		{
				labelGetNum.text = str;
		}

		void OnClick_Max ()
		{
				// Checked because the toggle's state alone does not stop the click handler from
				// running.
				if (!toggleAllButton.actived) {
						return;
				}

				// Works as a toggle. With ItemLife 50 and num_max 30, the first press sets 30 and
				// the second resets to 0 because 30 >= num_max. With ItemLife 10 and num_max 30,
				// it sets 10 and then 0 because Num == ItemLife.
				if ((Num == ItemLife) || (Num >= num_max)) {
						Num = 0;
						if ((bool)labelMax) {
								labelMax.text = "全て";
						}
				} else {
						if (ItemLife > num_max) {
								Num = num_max;
						} else {
								Num = ItemLife;
						}
						if ((bool)labelMax) {
								labelMax.text = "戻す";
						}
				}

				if (NumChangedCallback != null) {
						NumChangedCallback (UserItemId, Num);
				}
		}
	
	private void OnLongPress_Icon ()
		{
				UIDialogItemDetail dialog = RsGUIManager.ReqDialog<UIDialogItemDetail> ("UIDialogItemDetail", true);
				dialog.ItemId = this.ItemId;
		}
}
