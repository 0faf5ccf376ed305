/*
 * Shows one rainbow orb job exchange product. Assigning Product only stores it, so SetView must be
 * called afterwards. SetView reads the job id from the first acquireList entry, looks up the job
 * data, and then fills the name, new mark, thumbnail, type bonus and ticket count. A click on a
 * product with isNew set first clears the flag on the server through a hidden request. On success
 * it opens the detail dialog and clears the flag locally and in the cached SR or SSR lineup.
 * Otherwise it opens the dialog directly.
 */
using System;
using UnityEngine;

public class UIPartsExchangeTicketJob : MonoBehaviour
{
    [SerializeField]
    private UICompositeToggle toggleNewMark = null;

    [SerializeField]
    private UITexture Thumb_Job = null;

    [SerializeField]
    private UILabel Label_JobName = null;
	
    [SerializeField]
    private UILabel Label_NeedTicket = null;

    [SerializeField]
    private UIPartsJobTypeBonus PartsJobTypeBonus = null;
    
    public System.Action Callback;

    private uShopListProductList m_Product;

    /// <summary>
    /// Stays -1 until SetView reads a job id from the product.
    /// </summary>
    private int m_JobId = -1;

    private JobData m_JobData;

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

        if (m_Product.acquireList.Count <= 0) return;

        m_JobId =  m_Product.acquireList[0].assetValue;
        m_JobData = masterDataManager.Instance.GetJobData(m_JobId);

        if(m_JobData == null) return;

		if (Label_JobName != null) Label_JobName.text = m_JobData.JobName;
        if (toggleNewMark != null) toggleNewMark.booleanValue = m_Product.isNew == 1;

        RsSingleton<RsAssetManager>.Instance.LoadJobImageAsync(m_JobData.JobId, true, x => Thumb_Job.mainTexture = x);

        // Unity's object-to-bool check skips the bonus when the reference is unassigned or
        // destroyed.
        if (PartsJobTypeBonus)
        {
            PartsJobTypeBonus.Apply(m_JobId, 0, false);
        }

        if(Label_NeedTicket != null)
        {
            // The ticket count comes from the shared UISupporter, not from the product's needList.
            Label_NeedTicket.text = RsSingleton<UISupporter>.Instance.ExchangeTicketItemNum.ToString();
        }
    }

    private void OnClick_Parts()
    {
        if (m_Product.isNew == 1)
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

                    // The SR lineup is used by default, and the SSR lineup when
                    // CurrentOrbCardRareKind is 2. The null check skips a product missing from
                    // that lineup.
                    var lineup2 = RsSingleton<UISupporter>.Instance.RaibowOrbSR;

                    if(masterDataManager.Instance.CurrentOrbCardRareKind == 2)
                    {
                        lineup2 = RsSingleton<UISupporter>.Instance.RaibowOrbSSR;
                    }

                    var lineup_item = lineup2.productList.Find(x => x.shopExchangeId == m_Product.shopExchangeId);

                    if (lineup_item != null) lineup_item.isNew = 0;

                },
                (APIError e) =>
                {
                }
            );
        }
        else
        { 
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

        dialog.IsAutoBoot = false;
        dialog.CardId = m_Product.acquireList[0].assetValue;

        dialog.ExchangeProduct = m_Product;

        // Auto boot is off so the card id and product are set before Boot starts
        // RainbowOrbExchange mode.
        dialog.Boot(masterDataManager.ProcessType.RainbowOrbExchange);
    }
}
