/*
 * Holds a selectable list of strings for a popup control. The list is built lazily from
 * newline-separated serialized text, or filled through AddItem, AddItems or SetItems; SetItems
 * also keeps an int-keyed dictionary. The selection is stored as the chosen string, and valueIndex
 * converts it to a dictionary key or a list position. Setting valueString refreshes the label and
 * toggle and fires onValueChange. Start applies the first selection, and a click opens
 * UIDialogCustomPopupList.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICustomPopupList : MonoBehaviour {
	[SerializeField][Multiline] string listText = string.Empty;
	public List<EventDelegate> onValueChange = new List<EventDelegate>();
	public bool IsEnableStartAutoSelect = true;
	
	public bool isCenter;
	
	List<string> _items;
	Dictionary<int, string> itemDic;
	int				mSelectedIndex;
	string			mSelectedItem;




	// Actual list of items
	public List<string> items {
		get {
			if (_items == null) {
				// Empty entries are dropped, so "A\n\nB" gives two items. Selecting index 0 here
				// does not recurse, because _items is already assigned when valueIndex reads items
				// again.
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
	[SerializeField] UICompositeToggle	Toggle_Selected;

	[SerializeField]
	public string dialogTitle;

	public string valueString {
		get { return mSelectedItem; }
		set {
			Cache ();
			if (mSelectedItem != value) {
				mSelectedItem = value;
				if (Toggle_Selected) {
					// The toggle is on only when the resolved index or key is above 0, so for
					// example it is off for the first list item.
					Toggle_Selected.booleanValue = 0 < valueIndex;
				}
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
			if (null != itemDic){
				foreach(KeyValuePair<int,string> pair in itemDic){
					if(pair.Value == mSelectedItem)
						return pair.Key;
				}
				// When nothing matches, the dictionary branch returns 0 while the list branch
				// returns -1 from FindIndex.
				return 0;
			}else{
				return items.FindIndex(x => x == mSelectedItem);
			}
		}
		set {
			if (null != itemDic){
				foreach(KeyValuePair<int,string> pair in itemDic){
					// In dictionary mode the value is a key, not a position; an unknown key leaves
					// the selection unchanged.
					if(pair.Key == value){
						valueString = pair.Value;
						break;
					}
				}
			}else{
				// The index is clamped: with three items, 5 selects items[2] and -1 selects
				// items[0].
				valueString = items [Mathf.Clamp (value, 0, items.Count - 1)];
			}			
		}
	}
	/// <summary>
	/// Always uses the list position, even after SetItems has supplied a dictionary.
	/// </summary>
	public int orderIndex {
		set {
			valueString = items [Mathf.Clamp (value, 0, items.Count - 1)];
		}
	}

	public void AddItem (string text) {
		items.Add(text);
		// Only the first item added is selected automatically.
		if (_items.Count == 1) valueIndex = 0;
		// Keeps listText in step, putting a newline only between entries.
		if (listText != string.Empty) listText += "\n";
		listText += text;
	}
	
	public void AddItems (System.Type _enumType) {
		foreach (var e in System.Enum.GetValues(_enumType)){
			// Unlike AddItem, nothing gets selected here.
			items.Add(((System.Enum)e).GetAlias());
			if (listText != string.Empty) listText += "\n";
			listText += ((System.Enum)e).GetAlias();
		}
	}

	public void SetItems( Dictionary<int, string> _dic ) {
		// The values are appended to the existing items, and from now on valueIndex works with
		// dictionary keys.
		itemDic = _dic;
		foreach(var v in _dic) {
			items.Add( v.Value );
			if (listText != string.Empty) listText += "\n";
			listText += v.Value;
		}
	}

	bool mCached = false;
	void Cache () {
		if (mCached) return;
		mCached = true;
	}
	void Start () {
		Cache ();
		
		if(IsEnableStartAutoSelect){
			if (string.IsNullOrEmpty(mSelectedItem)) {
				if (0 < items.Count) valueString = items [0];
			}
			else {
				// Clearing the field first makes the setter see a change, so a selection made
				// before Start still refreshes the label and toggle and fires onValueChange.
				string s = mSelectedItem;
				mSelectedItem = null;
				valueString = s;
			}
		}else{
			if (string.IsNullOrEmpty (mSelectedItem)) {
				if (0 < items.Count) {
					// With auto-select off, the field is assigned directly: the label is not
					// updated and onValueChange does not fire.
					mSelectedItem = items [0];
					if( Toggle_Selected){
						Toggle_Selected.booleanValue = 0 < valueIndex;
					}
				}
			}else{
				if( Toggle_Selected){
					Toggle_Selected.booleanValue = 0 < valueIndex;
				}
			}
		}
	}
	
	public void SetupSelectItem(int id)
	{
		// SetItems must have run first, because itemDic is read directly. The method bypasses
		// valueString, so no event fires and the toggle keeps its state.
		if (itemDic.ContainsKey(id))
		{
			mSelectedItem = itemDic[id];
			if (labelText)
			{
				labelText.text = mSelectedItem;
			}
		}
		else
		{
			Debug.LogWarning ("@@@ illigal no contain key = " + id);
			foreach(var kv in itemDic)
				Debug.LogWarning("@@@ pair = " + kv.Key + " , value - " + kv.Value);
		
		}
	}

	void OnDisable () { Close(); }
	void OnSelect (bool isSelected) { if (!isSelected) Close(); }

	public void Close () { }
	public void Show () {
		UIDialogCustomPopupList.ShowDialog (this, x => { });
	}

	void OnClick () { Show(); }
}
