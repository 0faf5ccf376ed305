/*
 * An icon cell for an item in a list. ItemId and UserItemId pass through to the summary view,
 * Selected maps to the compact toggle, and DragScrollView is looked up on first use and then
 * cached.
 */
using UnityEngine;
using System;

public class UIPartsItemIcon : MonoBehaviour
{
		[SerializeField]
		private UIViewItemSummary viewItemSummary;
		[SerializeField]
		private UIButtonTween _button;
		[SerializeField]
		private UICompactToggle selected;
		private UIDragScrollView _dragScrollView;
	
		private int _cardId;
		
		public bool Selected {
				get {
						return selected.actived;
				}
				set {
						selected.actived = value;
				}
		}

		public UIButtonTween Button {
				get {
						return _button;
				}
		}

		public UIDragScrollView DragScrollView {
				get {
						_dragScrollView = _dragScrollView ?? GetComponent<UIDragScrollView> ();
						return _dragScrollView;
				}
		}

		/// <summary>
		/// Set and read only by callers, never used inside this class.
		/// </summary>
		public int Index { get; set; }
	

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

		public void SetItemText (string str)
		{
				// The value label is optional on the summary, so a prefab without one simply
				// ignores the text.
				if (viewItemSummary.labelItemValue != null) {
						viewItemSummary.labelItemValue.text = str;
				}
		}
}
