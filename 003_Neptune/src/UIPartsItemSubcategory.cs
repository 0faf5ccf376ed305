/*
 * One item row in a category's subcategory list. Setting Item draws the icon, name and owned
 * count. If UserItem was not set first, the user's item is looked up by ItemId, and when none
 * exists the icon is greyed out. Tapping detail opens an exchange dialog for two specific recovery
 * items, or the item detail dialog for other categories.
 */
using UnityEngine;
using System;

public class UIPartsItemSubcategory : MonoBehaviour
{
		ItemData m_Item;
		uUserItemListData m_UserItem;

		[SerializeField]
		UITexture Thumb;
		[SerializeField]
		UILabel LabelName;
		[SerializeField]
		UILabel LabelNum;
		[SerializeField]
		BoxCollider coliderItem;

		[SerializeField]
		GameObject Go_Badge;

		public System.Action Callback;

		public ItemData Item {
				set {
						m_Item = value;
						// 表示情報を更新する
						SetView ();
				}
		}

		/// <summary>
		/// Must be assigned before Item, because the Item setter draws at once and otherwise fills
		/// m_UserItem from master data.
		/// </summary>
		public uUserItemListData UserItem {
				set {
						m_UserItem = value;
				}
		}

		void SetView ()
		{
				// item画像DL
				RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync (m_Item.ItemId, (x) => {
						Thumb.mainTexture = x;
				});
		
				ItemData getItemData = masterDataManager.Instance.GetItemData (m_Item.ItemId);
		
				// テキスト（アイテム名、個数）更新
				LabelName.text = m_Item.ItemTitle;
		
				if (m_UserItem == null) {
						m_UserItem = masterDataManager.Instance.GetUserItem (m_Item.ItemId);
						if (m_UserItem == null) {
								Thumb.shader = masterDataManager.Instance.ShaderRef (masterDataManager.ShaderType.GrayScale);
						}
				}

				// Non-recovery items format the count per item id, while recovery items cap the
				// display at 9999. An owned item gets a color tag, and a missing one shows ×0.
				if (getItemData.ViewItemCategory != ItemData.eItemViewCategory.RECOVERY) {
						if (m_UserItem != null) {
								LabelNum.text = "[ffd101]×" + ((m_UserItem != null) ? NumberDisp.Instance.ConvNumItem (m_UserItem.itemLife, m_UserItem.itemId) : "0");
						} else {
								LabelNum.text = "×" + ((m_UserItem != null) ? NumberDisp.Instance.ConvNumItem (m_UserItem.itemLife, m_UserItem.itemId) : "0");
						}

				} else {
						if (m_UserItem != null) {
								LabelNum.text = "[ffd101]×" + ((m_UserItem != null) ? NumberDisp.Instance.ConvNumItemMax (m_UserItem.itemLife, 9999) : "0");
						} else {
								LabelNum.text = "×" + ((m_UserItem != null) ? NumberDisp.Instance.ConvNumItemMax (m_UserItem.itemLife, 9999) : "0");
						}
				}
				// For tickets, the badge is shown when any open entry in the ticket limit list
				// matches this item id.
				if (getItemData.ViewItemCategory == ItemData.eItemViewCategory.TICKET) {
						bool isOpen = false;
						foreach (var item in masterDataManager.Instance.SimpleExchangeTicketLimitList.ticketList) {
								if (item.isOpen != 0) {
										if (item.itemId == getItemData.ItemId) {
												isOpen = true;
												break;
										}
								}
						}
						if (Go_Badge != null) {
								Go_Badge.SetActive (isOpen);
						}
				}
		}

		void OnClick_DetailButton ()
		{
				ItemData ItemData = masterDataManager.Instance.GetItemData (m_Item.ItemId);
				if (ItemData.ViewItemCategory == ItemData.eItemViewCategory.RECOVERY) {
						// Looks up shop 3, then maps item 18 to exchange 1 and item 20 to exchange
						// 2. Other recovery items keep 0 and open no dialog.
						uShopListData shopRecoveryItem = masterDataManager.Instance.ShopList.exchange.Find (x => x.shopId == 3);
						uShopListProductList product = null;
						int shopExchangeId = 0;
						if (ItemData.ItemId == 18) {
								shopExchangeId = 1;
						} else if (ItemData.ItemId == 20) {
								shopExchangeId = 2;
						}
						if (shopExchangeId != 0) {
								product = shopRecoveryItem.productList.Find (x => x.shopExchangeId == shopExchangeId);
								// If the exchange is not found in that shop, nothing opens.
								if (product != null) {
										masterDataManager.shopWork.ProductList = product;
										UIDialogExchangeDetailItemSetNew uiDialog = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew> ("Exchange/UIDialogExchangeDetailItemSetNew", true, (a) => {
										});
										uiDialog.ShopExchangeData = product;
										uiDialog.ShopExchangeId = shopExchangeId;
										uiDialog.IsBack = false;
										uiDialog.ItemId = ItemData.ItemId;
										// Passes the row's Callback through, so whoever set it is
										// notified from the exchange dialog.
										uiDialog.Callback = Callback;
										uiDialog.IsFromItemList = true;
								}
						}
				} else {
						UIDialogItemDetail cpdetail = RsGUIManager.ReqDialog<UIDialogItemDetail> ("UIDialogItemDetail", true);
						cpdetail.ItemId = m_Item.ItemId;
				}
		}
}
