/*
 * Dialog that lays out one row per item of a UIDrumPopupList in a table, with the current value's
 * row toggled on. It centres that row through UICenterOnChild. ShowDialog requests the dialog and
 * stores the source list and title. Init builds the rows before running the base initialisation,
 * and OnCenterFinish tracks which row the scroll stops on. OK or a row click writes the chosen
 * index back to the list's valueIndex.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class UIDialogDrumPopupList : UIDialog
{
	[SerializeField]
	GameObject partsDrumItem;

	[SerializeField]
	UITable table;

	[SerializeField]
	UILabel Label_Title;
	
	[SerializeField]
	UICenterOnChild centerOnChild;
	
	List<Transform> tableList;
	
	List<UICompositeToggle> toggleList;
	
	public UIDrumPopupList  drumPopupList;
	
	[SerializeField]
	int currentIndex = -1;
	
	public string current = string.Empty;
	
	/// <summary>
	/// Holds the spring strength to restore after the first, faster centring.
	/// </summary>
	float oldSpringStrength = 35f;
	
	public string Title{ get; set;}
	
	protected override void OnAwake()
	{
		base.OnAwake ();
		centerOnChild = centerOnChild ?? GetComponentInChildren<UICenterOnChild>();
		table =  table ?? GetComponentInChildren<UITable>();
	}
	
	public static UIDialogDrumPopupList ShowDialog (UIDrumPopupList _drumPopupList, System.Action<int> _act) {
		
		// A null or destroyed list opens no dialog and returns null.
		if(!_drumPopupList){
			return null;
		}
		
		var dlg = RsGUIManager.ReqDialogWithTag<UIDialogDrumPopupList> ("UIDialogDrumPopupList", false, _act, UIScreen.Tag.Impotant);
		dlg.drumPopupList = _drumPopupList;
		
		dlg.Title = _drumPopupList.dialogTitle;
		
		return dlg;
	}
	
	protected override IEnumerator Init ()
	{
		if(drumPopupList){
			if(Label_Title && !string.IsNullOrEmpty(Title)){
				Label_Title.text = Title;
			}
			GameObject go = null;
			foreach(var p in drumPopupList.items){
				//Create child for table
				var item = GameObject.Instantiate( partsDrumItem ) as GameObject;
				RsUtil.Attach(item, table);
				item.SetActive(true);
				var l = item.GetComponentInChildren<UILabel>();
				var btn = item.GetComponentInChildren<UIButtonTween>();
				var toggle = item.GetComponentInChildren<UICompositeToggle>();
				
				if(l) l.text = p;
				
				// IndexOf returns the first occurrence, so rows with duplicate text share the
				// first row's index.
				if(btn)			btn.commandValue = drumPopupList.items.IndexOf (p);
				
				if(toggle)		toggle.booleanValue = (p == drumPopupList.valueString);
				
				// With duplicate texts, go ends at the last matching row while currentIndex holds
				// the first match's index.
				if(p == drumPopupList.valueString){
					go = item;
					currentIndex = drumPopupList.items.IndexOf (p);
				}
			}
			// The rows are laid out before the child list is read and centring is computed.
			table.Reposition();
			
			tableList = table.GetChildList();
			
			if(centerOnChild){
				oldSpringStrength = centerOnChild.springStrength;
				// The spring is raised so the first centring snaps quickly. firstOnCenter restores
				// the old strength on the first centre event and unsubscribes itself.
				centerOnChild.springStrength = 1000f;
				centerOnChild.onCenter += firstOnCenter;
				centerOnChild.onFinished += OnCenterFinish;

				if (go) {
					centerOnChild.CenterOn (go.transform);
				} else if (0 < tableList.Count) {
					go = tableList[0].gameObject;
					currentIndex = 0;
					centerOnChild.CenterOn (go.transform);
				}
			}
		}
		
		yield return StartCoroutine( base.Init () );
	}
	void OnClick_Item (Transform _t)
	{
		// The index is the clicked row's position in the table's child list, and the valueIndex
		// setter clamps it.
		drumPopupList.valueIndex = table.GetChildList().IndexOf(_t);
		OnClick_BackButton();
	}
	
	void firstOnCenter(GameObject go)
	{
		if(centerOnChild){
			centerOnChild.springStrength = oldSpringStrength;
			centerOnChild.onCenter -= firstOnCenter;
		}
	}
	void OnCenterFinish ()
	{
		if(centerOnChild && centerOnChild.centeredObject){
			// Records the row the scroll settled on and leaves only that row's toggle on.
			currentIndex = tableList.IndexOf(centerOnChild.centeredObject.transform);

			foreach(var t in tableList)
			{
				var i = (centerOnChild.centeredObject.transform == t);
				var c = t.GetComponentInChildren<UICompositeToggle>();
				if(c){
					c.booleanValue  = i;
				}
			}
		}
	}
	
	void OnClick_OK ()
	{
		if(0 <= currentIndex){
			drumPopupList.valueIndex = currentIndex;
		}
		OnClick_BackButton();
	}
}
