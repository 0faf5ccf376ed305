/*
 * Shows one ticket-exchange armor product. Assigning Product only stores it, so SetView must be
 * called afterwards. SetView treats the first acquireList entry as the card, fills its name and
 * new mark, and loads its image. A click on a product flagged new first sends a hidden request to
 * clear the flag, and only on success opens the detail dialog and clears isNew locally and in the
 * cached lineup.
 */
using System;
using UnityEngine;

public class UIPartsExchangeTicketArms : MonoBehaviour {

    [SerializeField]
    private UICompositeToggle toggleNewMark = null;

    [SerializeField]
    private UITexture Thumb_Armor = null;

	[SerializeField]
	private UILabel Label_ArmorName = null;

    public System.Action Callback;

    private uShopListProductList m_Product;

    private masterDataManager.eAssetCategory assetCategoryId;

    private uShopListAssetData assetData;

    public uShopListProductList Product
    {
        set
        {
            m_Product = value;
        }
    }

    public void SetView()
    {
        if (m_Product == null) return;

        // An empty acquireList or unknown card leaves the row unfilled, because every later step
        // reads acquireList[0].
        if (m_Product.acquireList.Count <= 0) return;

        assetData = m_Product.acquireList[0];
        assetCategoryId = (masterDataManager.eAssetCategory)assetData.assetCategoryId;

        //指定されたユニットのカード情報を取る
        var cardData = masterDataManager.Instance.GetCardData(assetData.assetValue);

        if(cardData == null) return;

        if (Label_ArmorName != null) Label_ArmorName.text = cardData.Name;
		if (toggleNewMark != null) toggleNewMark.booleanValue = m_Product.isNew == 1;

        RsSingleton<RsAssetManager>.Instance.LoadCardImageAsync(cardData.CardId, Thumb_Armor, x =>
        {
            if (x != null)
            {
                Thumb_Armor.material = x;
            }
        }, true);
    }

    private void OnClick_Parts()
    {
		// Decides by the toggle's shown state, which SetView set from isNew; the error handler is
		// empty, so a failed request opens nothing.
		if(toggleNewMark.booleanValue)
		{
			
			var request = new APIRequestShopDeleteNewFlag();
			request.shopExchangeId = string.Empty + m_Product.shopExchangeId;
			
			APIAgent.Instance.AccessHidden<APIResponseShopDeleteNewFlag>(
	            request,
	            (APIResponseShopDeleteNewFlag res) =>
				{
	                DispDetail();
					
					m_Product.isNew = 0;
					if (toggleNewMark != null) toggleNewMark.booleanValue = m_Product.isNew == 1;
					
					// The shop list cache is searched for the current ticket shop so the flag
					// stays cleared when the list is rebuilt from cached data.
					var lineup = RsSingleton<UISupporter>.Instance.ExchangeTicketShopList.Find(x => x.shopId == RsSingleton<UISupporter>.Instance.ExchangeTicketShopId);
					
					if(lineup != null && lineup.productList.Count > 0)
					{						
						var lineup_item = lineup.productList.Find(x => x.shopExchangeId == m_Product.shopExchangeId);
						
						lineup_item.isNew = 0;
					}
	            },
	            (APIError e) => {
				}
    		);
		}else{
		
        	DispDetail();
		}
    }

    private void DispDetail()
    {
		var dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>("UIDialogCardDetail", false, d =>
        {
            if (Callback != null)
            {
                Callback();
            }
        });

        // Auto boot is off so CardId and ExchangeProduct are set before Boot starts the dialog in
        // TicketExchange mode.
        dialog.IsAutoBoot = false;
        dialog.CardId = m_Product.acquireList[0].assetValue; //防具ID

        dialog.ExchangeProduct = m_Product;

        dialog.Boot(masterDataManager.ProcessType.TicketExchange);
    }

}
