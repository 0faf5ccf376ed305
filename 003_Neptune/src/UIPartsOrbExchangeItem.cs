/*
 * Shows one rainbow orb exchange product as a card. The caller assigns Product and then calls
 * SetView. SetView shows the first acquired card's name and cost, the number of orbs needed and
 * the new mark, and loads the card image. A click first clears the new flag on the server when it
 * is set, then opens the card detail dialog; Callback runs when that dialog closes.
 */
using System;
using UnityEngine;

public class UIPartsOrbExchangeItem : MonoBehaviour
{
	[SerializeField]
	private UICompositeToggle toggleNewMark;

	[SerializeField]
	private UITexture Thumb_Armor;

	[SerializeField]
	private UILabel Label_ArmorName;

	[SerializeField]
	private UILabel Label_ArmorCost;

	[SerializeField]
	private UILabel Label_NeedOrb;

	private uShopListProductList m_Product;

	private masterDataManager.eAssetCategory assetCategoryId;

	private uShopListAssetData assetData;

	public Action Callback;

	private bool m_isSet;

	public uShopListProductList Product
	{
		set
		{
			this.m_Product = value;
		}
	}

	public bool IsSet
	{
		set
		{
			this.m_isSet = value;
		}
	}

	public void SetView()
	{
		if (this.m_Product == null)
		{
			return;
		}
		// Only the first acquired asset is shown; an empty list, or a card id with no card data,
		// leaves the labels as they are.
		if (this.m_Product.acquireList.Count > 0)
		{
			this.assetData = this.m_Product.acquireList[0];
			this.assetCategoryId = (masterDataManager.eAssetCategory)this.assetData.assetCategoryId;
			CardData cardData = masterDataManager.Instance.GetCardData(this.assetData.assetValue);
			if (cardData == null)
			{
				return;
			}
			if (this.Label_ArmorName != null)
			{
				this.Label_ArmorName.text = cardData.Name;
			}
			if (this.Label_ArmorCost != null)
			{
				this.Label_ArmorCost.text = "コスト" + cardData.Cost.ToString();
			}
			int needOrb = 0;
			if (this.m_Product.needList != null && this.m_Product.needList.Count > 0)
			{
				needOrb = this.m_Product.needList[0].assetNum;
			}
			else
			{
				// With no need list the label shows "-1".
				needOrb = -1;
			}
			if (this.Label_NeedOrb != null)
			{
				this.Label_NeedOrb.text = needOrb.ToString();
			}
			if (this.toggleNewMark != null)
			{
				this.toggleNewMark.booleanValue = (this.m_Product.isNew == 1);
			}
			RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardData.CardId, this.Thumb_Armor, delegate(Material x)
			{
				if (x != null)
				{
					this.Thumb_Armor.material = x;
				}
			}, true);
		}
	}

	private void OnClick_Parts()
	{
		if (this.m_Product.isNew == 1)
		{
			APIRequestShopDeleteNewFlag aPIRequestShopDeleteNewFlag = new APIRequestShopDeleteNewFlag();
			aPIRequestShopDeleteNewFlag.shopExchangeId = string.Empty + this.m_Product.shopExchangeId;
			// On success, the detail dialog opens and the new flag is cleared locally and in the
			// cached SR or SSR lineup (rare kind 2 selects SSR), so the mark stays off; on error
			// no dialog opens.
			APIAgent.Instance.AccessHidden<APIResponseShopDeleteNewFlag>(aPIRequestShopDeleteNewFlag, delegate(APIResponseShopDeleteNewFlag res)
			{
				this.DispDetail();
				this.m_Product.isNew = 0;
				if (this.toggleNewMark != null)
				{
					this.toggleNewMark.booleanValue = (this.m_Product.isNew == 1);
				}
				uShopListData uShopListData = RsSingleton<UISupporter>.Instance.RaibowOrbSR;
				if (masterDataManager.Instance.CurrentOrbCardRareKind == 2)
				{
					uShopListData = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
				}
				// Find returns null if the product is not in the chosen list; then there is no
				// cached entry to patch.
				uShopListProductList lineupItem = uShopListData.productList.Find((uShopListProductList x) => x.shopExchangeId == this.m_Product.shopExchangeId);
				if (lineupItem != null)
				{
					lineupItem.isNew = 0;
				}
			}, delegate(APIError e)
			{
			});
		}
		else
		{
			this.DispDetail();
		}
	}

	/// <summary>
	/// Reads acquireList[0], so the product must have at least one acquired asset.
	/// </summary>
	private void DispDetail()
	{
		UIDialogCardDetail uIDialogCardDetail = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", false, delegate(int d)
		{
			if (this.Callback != null)
			{
				this.Callback();
			}
		}, null);
		// Auto boot is switched off so the card id and product are set before Boot is called
		// explicitly.
		uIDialogCardDetail.IsAutoBoot = false;
		uIDialogCardDetail.CardId = this.m_Product.acquireList[0].assetValue;
		uIDialogCardDetail.ExchangeProduct = this.m_Product;
		uIDialogCardDetail.Boot(masterDataManager.ProcessType.RainbowOrbExchange);
	}
}
