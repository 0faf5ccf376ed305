/*
 * Lists selected presents in a grid. Cancel simply closes the dialog. Receive closes it, opens the
 * bulk confirm dialog with the same list, then destroys every present row and re-lays out the
 * grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogPresentBoxReceiveBulk : UIDialog
{
	[SerializeField]
	public List<UIPartsPresent> presentList = new List<UIPartsPresent>();

	[SerializeField]
	public UIGrid uiGrid = new UIGrid();

	public UIDialogPresentBoxReceiveBulk()
	{
	}

	private void OnClick_Cancel()
	{
		base.OnClick_BackButton();
	}

	private void OnClick_Receive()
	{
		base.OnClick_BackButton();
		UIDialog uIDialog = RsGUIManager.ReqDialog("UIDialogPresentBoxReceiveBulkConfirm", true, null, null, false);
		UIDialogPresentBoxReceiveBulkConfirm component = 
			uIDialog.gameObject.GetComponent<UIDialogPresentBoxReceiveBulkConfirm>();
		// The list is handed over by reference, so SetPresent must run before the loop below
		// empties it.
		component.presentList = this.presentList;
		component.SetPresent();
		for (int i = this.presentList.Count - 1; i >= 0; i--)
		{
			this.presentList[i].gameObject.SetActive(false);
			UnityEngine.Object.Destroy(this.presentList[i].gameObject);
			this.presentList.Remove(this.presentList[i]);
		}
		this.uiGrid.Reposition();
	}
}
