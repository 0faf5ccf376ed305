/*
 * An item icon block that shows how many of an item will be used against how many are owned.
 * Setting UseItemNum writes the plain count label and rebuilds the combined use/owned label.
 */
using UnityEngine;

public class UIPartsItemIconBlock : MonoBehaviour
{
		
		[SerializeField]
		private UIViewItemSummary viewItemSummary;
	
		[SerializeField]
		private UILabel labelUseNum;
	
		[SerializeField]
		private UICompactToggle toggleVisibleHasNum;
	
		public UITexture textureIcon;
	
		[SerializeField]
		public
		UIButtonTween Button;
		[SerializeField]
		private UILabel labelUseNumView;
	
		private int _cardId;
		private int _useItemNum;
	

		public int ItemId {
				get {
						return viewItemSummary.ItemId;
				}
				set {
						// The bool cast is Unity's check that the object exists, so the setter
						// does nothing without a summary, although the getter would still
						// dereference it.
						if ((bool)viewItemSummary) {
								viewItemSummary.ItemId = value;
						}
				}
		}

		public int UserItemId {
				get {
						return viewItemSummary.UserItemId;
				}
				set {
						if ((bool)viewItemSummary) {
								viewItemSummary.UserItemId = value;
						}
				}
		}

		public int UseItemNum {
				get {
						return _useItemNum;
				}
				set {
						_useItemNum = value;
						if ((bool)labelUseNum) {
								labelUseNum.text = value.ToString ();
						}
						addApplyParam ();
				}
		}

		public bool VisibleHasNum {
				set {
						if (toggleVisibleHasNum) {
								toggleVisibleHasNum.actived = value;
						}
				}
		}
	
	/// <summary>
	/// Builds an NGUI color-tagged label. For example, use 5 and owned 3 gives
	/// "[ffff00]5[ffffff]/3", and use 2 and owned 3 gives "[ffff00]2/[0000ff]3". The owned part
	/// changes color depending on whether use exceeds ownership.
	/// </summary>
	private void addApplyParam ()
		{
				if (labelUseNumView && viewItemSummary) {
						if (UseItemNum > viewItemSummary.OwnedNum) {
								labelUseNumView.text = "[ffff00]" + UseItemNum.ToString () + "[ffffff]/" + viewItemSummary.OwnedNum.ToString ();
						} else {
								labelUseNumView.text = "[ffff00]" + UseItemNum.ToString () + "/[0000ff]" + viewItemSummary.OwnedNum.ToString ();
						}
				}
		}
}
