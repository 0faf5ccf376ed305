/*
 * A simpler item count selector with only add and subtract. The Num setter refreshes the label and
 * enables add below the owned count and subtract above zero. Each button-driven change is reported
 * as (UserItemId, Num).
 */
using UnityEngine;
using System;

public class UIPartsItemNumSel : MonoBehaviour
{
		private int num;
		[SerializeField]
		private UIViewItemSummary viewItemSummary;
	
		[SerializeField]
		private UICompactToggle toggleAddButton;
	
		[SerializeField]
		private UICompactToggle toggleSubButton;
		public System.Action<int, int> NumChangedCallback;

		[SerializeField]
		private UILabel labelNum;

		private
		UIDragScrollView _dragScrollView;

		// Use this for initialization
		void Start ()
		{

		}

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
						if (labelNum) {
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
				}
		}

		public int ItemId {
				get {
						return viewItemSummary.ItemId;
				}
				set {
						viewItemSummary.ItemId = value;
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
				// Add is bounded by a fixed 9999 as well as by the owned count.
				if (Num < 9999 && Num < viewItemSummary.OwnedNum) {
						Num++;
						if (labelNum) {
								labelNum.text = Num.ToString ("D");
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
						if (labelNum) {
								labelNum.text = Num.ToString ("D");
						}
						if (NumChangedCallback != null) {
								NumChangedCallback (UserItemId, Num);
						}
				}
		}
	
	private void OnLongPress_Icon ()
		{
				UIDialogItemDetail dialog = RsGUIManager.ReqDialog<UIDialogItemDetail> ("UIDialogItemDetail", true);
				dialog.ItemId = this.ItemId;
		}
	
	/// <summary>
	/// Overrides the add button state until the next Num assignment recomputes it from the owned
	/// count.
	/// </summary>
	public void SetActiveAddButton (bool Active)
		{
				toggleAddButton.actived = Active;
		}
	
		/// <summary>
		/// Re-applies the summary's parameters only; Num and the buttons are left as they are.
		/// </summary>
		public void Reset ()
		{
				viewItemSummary.ApplyParam ();
		}


}
