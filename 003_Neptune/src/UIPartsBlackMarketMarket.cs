/*
 * Shows one black market product as a list row. Assigning Product stores it and immediately runs
 * SetView, which fills the cost, remaining-exchange, deadline and title labels and starts an
 * asynchronous banner load. Clicking the row puts the product into the shared shopWork slot first
 * and only then requests the buy-confirm dialog.
 */
using System;
using UnityEngine;

public class UIPartsBlackMarketMarket : MonoBehaviour
{
    [SerializeField]
    private UICompactToggle toggleNewMark = null;

    [SerializeField]
    private UILabel LabelLimit;

    [SerializeField]
    private UILabel LabelNeed;

    [SerializeField]
    private UILabel LabelCloseTime;

    [SerializeField]
    private UITexture Thumb;

    [SerializeField]
    private UILabel LabelTitleName;

    /// <summary>
    /// Stays false until the banner material callback runs, so callers can poll it to know the
    /// thumbnail has been applied.
    /// </summary>
    public bool textureLoadEnd = false;

    private uShopListProductList m_Product;
    public uShopListProductList Product
    {
        set
        {
            m_Product = value;
            SetView();
        }
    }

    private void SetView()
    {
        if (m_Product == null) return;
		
		int crystalNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		
		int needNum = 0;
		
		// Cost is the plain sum of every needed asset's assetNum whatever its kind, so an empty
		// needList shows 0.
		foreach (uShopListAssetData item1 in m_Product.needList){
			needNum += item1.assetNum;
		}
		
		LabelNeed.text = needNum.ToString();
		
        RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerMaterial(m_Product.shopExchangeId, delegate(Material x)
        {
            Thumb.material = x;
            textureLoadEnd = true;
        });
		
		//上限回数
		if(m_Product.exchangeLimit <= 0){
			//０以下の場合・・・無制限
			LabelLimit.text = "無制限";
		}else{
			// Remaining is exchangeLimit minus exchangeCnt: limit 5 and count 3 shows 2 in yellow,
			// while count 5 or more shows the red limit text. The [RRGGBB] and [-] tags are NGUI
			// color markup.
			if(m_Product.exchangeLimit - m_Product.exchangeCnt <= 0){
				//上限を超えていたら・・・
				LabelLimit.text = "[FF0000]交換上限";
			}else if(m_Product.exchangeLimit> 0){
				LabelLimit.text = "交換あと:[FFFF00]" + (m_Product.exchangeLimit - m_Product.exchangeCnt) + "[-]回";
			}
		}
		
		//締め切り日
		if(String.IsNullOrEmpty(m_Product.closeTime) && m_Product.resetStatus == 0){
			LabelCloseTime.text = "期限なし";
		}else if(m_Product.resetStatus == 1){
            //毎日リセット
            DateTime DT = DateTime.Now.AddDays(1);
            LabelCloseTime.text  = string.Empty + DT.Month + "/" + DT.Day + " 0時まで";
        }else if(m_Product.resetStatus == 2){
            //毎月リセット
            DateTime DT = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
            // Counts from the first of the current month plus one month, so a December reset shows
            // 1/1 of the next year.
            LabelCloseTime.text  = string.Empty + DT.Month + "/1"+ " 0時まで";
        }else{
			// Reached when closeTime is set, or when resetStatus is anything other than 0, 1 or 2.
			// DateTime.Parse uses the current culture and throws if the string can't be parsed.
			DateTime DT = DateTime.Parse(m_Product.closeTime);
			LabelCloseTime.text  = string.Empty + DT.Month + "/" + DT.Day + " " + DT.Hour + "時まで";
		}
		
		if(LabelTitleName != null && m_Product.productTitle != null)
		{
			LabelTitleName.text = m_Product.productTitle;
		}
    }

    public bool NewMark
    {
        get
        {
            return toggleNewMark.actived;
        }
        set
        {
            toggleNewMark.actived = value;
        }
    }

    public void OnClick_Item()
    {
		masterDataManager.shopWork.ProductList = m_Product;
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemBuyConfirm", true);
    }

	public void OnClick_Detail()
	{
		
	}
}
