/*
 * Lazily builds a string list from newline-separated serialized text or from AddItem, and stores
 * the selection as the chosen string. valueIndex maps that string to its list position. Setting
 * valueString updates the label and fires onValueChange. Start applies the initial selection, and
 * a click opens UIDialogDrumPopupList, which writes the picked index back.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDrumPopupList : MonoBehaviour {
	[SerializeField][Multiline] string listText = string.Empty;
	public List<EventDelegate> onValueChange = new List<EventDelegate>();
	
	
	List<string>	_items;
	int				mSelectedIndex;
	string			mSelectedItem;
	
	// Actual list of items
	public List<string> items {
		get {
			if (_items == null) {
				_items = new List<string>(listText.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
				if (0 < _items.Count) {
					valueIndex = 0;
				}
			}
			return _items;
		}
		set { _items = value; }
	}
	
	[SerializeField] UILabel					labelText;
	public string valueString {
		get { return mSelectedItem; }
		set {
			Cache ();
			if (mSelectedItem != value) {
				mSelectedItem = value;
				if (labelText) {
					labelText.text = (value ?? string.Empty);
				}
				
				if (mSelectedItem != null)
					EventDelegate.Execute (onValueChange);
			}
		}
	}
	public int valueIndex {
		get {
			// Returns -1 when the selected string is not in the list.
			return items.FindIndex(x => x == mSelectedItem);
		}
		set {
			// Clamped: with four items, 9 selects items[3].
			valueString = items [Mathf.Clamp (value, 0, items.Count - 1)];
		}
	}
	public void AddItem (string text) {
		items.Add (text);
		// Only the first item added becomes selected.
		if (_items.Count == 1)
			valueIndex = 0;
		// When listText is empty this leaves a leading newline, which the split in items discards.
		listText = listText + "\n" + text;
	}
	
	bool mCached = false;
	void Cache () {
		if (mCached) return;
		mCached = true;
		// Runs once; it looks up a child label only when none was assigned.
		if (!labelText) labelText = GetComponentInChildren<UILabel>();
	}
	void Start () {
		Cache ();
		
		if (string.IsNullOrEmpty (mSelectedItem)) {
			if (0 < items.Count) valueString = items [0];
		}
		else {
			string selected = mSelectedItem;
			// Clearing the field first makes the setter register a change, so the label refreshes
			// and onValueChange fires.
			mSelectedItem = null;
			valueString = selected;
		}
	}
	
	
	[SerializeField]
	public string dialogTitle;
	
	void OnDisable () { Close(); }
	void OnSelect (bool isSelected) { if (!isSelected) Close(); }
	
	public void Close () { }
	public void Show () {
		UIDialogDrumPopupList.ShowDialog (this, x => { });
	}
	
	void OnClick () { Show(); }
}
