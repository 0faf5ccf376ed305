/*
 * Shows one ticket shop row under a banner. Boot stores the ids and flags, finds the shop in
 * UISupporter.ExchangeTicketShopList to get the needed ticket item and any new product, sets the
 * cost label, and loads the ticket count and icon. The banner registers UpdateTicketNum as the
 * exchange dialog's Callback, which re-reads the count and the new mark.
 */
using UnityEngine;

public class UIPartsExchangeTicketListItem : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle Toggle_ListPanel;

	[SerializeField]
	public UIButtonTween Button_Banner;

	[SerializeField]
	public UICompositeToggle Toggle_NewIcon;

	[SerializeField]
	private UILabel Label_CostType;

	[SerializeField]
	private UITexture Tex_Ticket;

	[SerializeField]
	private UILabel Label_TicketNum;

	[HideInInspector]
	public int BannerId;

	[HideInInspector]
	public int NewPlaceId;

	[HideInInspector]
	public bool IsKira;

	[HideInInspector]
	public bool IsSpJob;

	[HideInInspector]
	public int ItemId;

	[HideInInspector]
	public int TicketNum;

	private int m_shopId;

	public void Boot(int _bannerId, int _shopId, int _costNum, int _newPlaceId, bool _isKira, bool _isSpJob)
	{
		this.BannerId = _bannerId;
		this.NewPlaceId = _newPlaceId;
		this.IsKira = _isKira;
		this.IsSpJob = _isSpJob;
		this.m_shopId = _shopId;
		if (this.Toggle_ListPanel != null)
		{
			this.Toggle_ListPanel.booleanValue = _isKira;
		}
		bool hasNew = false;
		int ticketItemId = 0;
		foreach (uShopListData shop in RsSingleton<UISupporter>.Instance.ExchangeTicketShopList)
		{
			if (shop.shopId == _shopId)
			{
				// The loop breaks at the first new product, so the ticket id comes from the last
				// product with a need list up to that point; only the first matching shop is
				// checked.
				foreach (uShopListProductList product in shop.productList)
				{
					if (product.needList != null && product.needList.Count > 0)
					{
						ticketItemId = product.needList[0].assetValue;
					}
					if (product.isNew == 1)
					{
						hasNew = true;
						break;
					}
				}
				break;
			}
		}
		if (this.Toggle_NewIcon != null)
		{
			this.Toggle_NewIcon.booleanValue = hasNew;
		}
		if (this.Label_CostType != null)
		{
			// A cost of -1 shows fixed text instead of a number.
			if (_costNum == -1)
			{
				this.Label_CostType.text = "フリー";
			}
			else
			{
				this.Label_CostType.text = _costNum.ToString();
			}
		}
		// When no ticket item is found, ItemId, TicketNum and the icon stay as they were.
		if (ticketItemId != 0)
		{
			this.ItemId = ticketItemId;
			uUserItemListData userItem = masterDataManager.Instance.GetUserItem(ticketItemId);
			if (userItem != null)
			{
				if (this.Label_TicketNum != null)
				{
					this.Label_TicketNum.text = string.Format("{0:#,0}", userItem.itemLife);
				}
				this.TicketNum = userItem.itemLife;
			}
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(ticketItemId, delegate(Texture2D x)
			{
				if (x != null)
				{
					this.Tex_Ticket.mainTexture = x;
				}
			});
		}
	}

	public void UpdateTicketNum()
	{
		uUserItemListData userItem = masterDataManager.Instance.GetUserItem(this.ItemId);
		if (userItem != null)
		{
			if (this.Label_TicketNum != null)
			{
				this.Label_TicketNum.text = string.Format("{0:#,0}", userItem.itemLife);
			}
			this.TicketNum = userItem.itemLife;
		}
		bool booleanValue = false;
		// Same new-mark lookup as in Boot, limited to the shop stored there.
		foreach (uShopListData current in RsSingleton<UISupporter>.Instance.ExchangeTicketShopList)
		{
			if (current.shopId == this.m_shopId)
			{
				foreach (uShopListProductList current2 in current.productList)
				{
					if (current2.isNew == 1)
					{
						booleanValue = true;
						break;
					}
				}
				break;
			}
		}
		if (this.Toggle_NewIcon != null)
		{
			this.Toggle_NewIcon.booleanValue = booleanValue;
		}
	}
}
