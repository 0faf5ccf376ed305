/*
 * Asks the player to confirm using one unit of an owned item. Setting Item fills the summary view
 * with the item id, the owned count (itemLife) and a use count of 1. Yes batches a recovery
 * request with a user-status request; on success a message names the item and its OK goes back. No
 * acts as the back button.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDialogItemUseConfirm : UIDialog
{
    #region variables
	private uUserItemListData m_Item;

	[SerializeField]
	private UIViewItemUseSummary viewItemUseSummary;

	#endregion

    #region history properties
	/// <summary>
	/// The setter calls SetView at once, so viewItemUseSummary must already be assigned, and m_Item
	/// is kept for the Yes handler.
	/// </summary>
	public uUserItemListData Item
	{
		set
		{
			m_Item = value;
			SetView();
		}
	}

	private void SetView()
	{
		viewItemUseSummary.ItemId = m_Item.itemId;
		viewItemUseSummary.OwnedNum = m_Item.itemLife;
		viewItemUseSummary.UseItemNum = 1;
	}

    #endregion


	private void OnClick_YesButton()
	{
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestItemRecovery request = new APIRequestItemRecovery();
		request.itemId = m_Item.itemId;
		// Exactly one unit is used, matching the UseItemNum of 1 shown in the summary.
		request.itemNum = 1;
		requestList.Add(request);
		requestList.Add(new APIRequestUserStatus());

		APIAgent.Instance.Access<APIResponseItemRecovery>(requestList,
		(APIResponseItemRecovery res) =>
		{
			SuccessBPRecovery();
		},
		(APIError e) =>
		{
			ErrorBPRecovery();
		});
	}

	private void SuccessBPRecovery()
	{
		// The item title is looked up by id from master data; pressing OK on the message goes back
		// through RsGUIManager.BackDialog.
		ItemData itemData = masterDataManager.Instance.GetItemData(m_Item.itemId);
		UIDialogMsg.ShowDialog(string.Empty,
			itemData.ItemTitle + "を1個使用しました",
			UIDialog.CommandType.OK,
			(int x) =>
		{
			RsGUIManager.BackDialog(true, true);
		});
	}

	private void ErrorBPRecovery()
	{
	}

	private void OnClick_NoButton()
	{
		OnClick_BackButton();
	}
}
