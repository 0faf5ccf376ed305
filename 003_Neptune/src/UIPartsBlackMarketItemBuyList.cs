/*
 * Shows one purchasable exchange row. Assigning Product stores it and fills in the cost,
 * remaining-limit and close-time labels, and also starts loading the banner. Tapping the row puts
 * the product in masterDataManager.shopWork and requests the purchase confirmation dialog.
 */
using UnityEngine;

public class UIPartsBlackMarketItemBuyList : MonoBehaviour
{
    [SerializeField]
    private UICompactToggle toggleNewMark;

    [SerializeField]
    private UILabel LabelLimit;
    [SerializeField]
    private UILabel LabelNeed;
    [SerializeField]
    private UILabel LabelCloseTime;
    [SerializeField]
    private UITexture Thumb;

    public bool textureLoadEnd = false;

    private uShopListProductList m_Product;

    public uShopListProductList Product
    {
        set
        {
            this.m_Product = value;
            this.SetView();
        }
    }

    private void SetView()
    {
        if (this.m_Product == null)
            return;

        var crystalNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;  // 所持数

        int payNum = 0;     // 支払う数
        // The cost shown is the sum of assetNum over every need; for example, needs of 100 and 50
        // show "150".
        foreach (var need_ in this.m_Product.needList)
        {
            payNum += need_.assetNum;
        }

        this.LabelNeed.text = payNum.ToString();

        // textureLoadEnd turns true only when the load callback runs.
        RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerMaterial(m_Product.shopExchangeId, x => { Thumb.material = x; textureLoadEnd = true; });

        // A limit of 0 or less means unlimited. Otherwise remaining = exchangeLimit − exchangeCnt:
        // at 0 or below the BoxCollider is disabled so the row cannot be tapped, while limit 5
        // with count 3 shows 2 in NGUI yellow markup.
        if (m_Product.exchangeLimit <= 0)
        {
            LabelLimit.text = "無制限";
        }
        else if (m_Product.exchangeLimit - m_Product.exchangeCnt <= 0)
        {
            LabelLimit.text = "[FF0000]交換上限";
            // 交換ができない
            GetComponent<BoxCollider>().enabled = false;
        }
        else if (m_Product.exchangeLimit > 0)
        {
            LabelLimit.text = "交換あと:[FFFF00]" + (m_Product.exchangeLimit - m_Product.exchangeCnt) + "[-]回";
        }
        // No deadline is shown only when closeTime is empty and resetStatus is 0. Status 1 shows
        // the next day's midnight and status 2 the first day of next month, both from the device
        // clock; any other status parses closeTime.
        if (string.IsNullOrEmpty(this.m_Product.closeTime) && this.m_Product.resetStatus == 0)
        {
            this.LabelCloseTime.text = "期限なし";
        }
        else
        {
            // 毎日リセットか？
            if (this.m_Product.resetStatus == 1)
            {
                System.DateTime date = System.DateTime.Now.AddDays(1);
                LabelCloseTime.text = string.Empty + date.Month + "/" + date.Day + " 0時まで";
            }
            // 月末時間情報のstringか？
            else if (this.m_Product.resetStatus == 2)
            {
                System.DateTime now = System.DateTime.Now;
                // AddMonths handles the year change, so in December this gives "1/1 0時まで".
                System.DateTime date = new System.DateTime(now.Year, now.Month, 1).AddMonths(1);
                LabelCloseTime.text = string.Empty + date.Month + "/1 0時まで";
            }
            // 日付情報を表示用に成形する
            else
            {
                var date = System.DateTime.Parse(this.m_Product.closeTime);
                LabelCloseTime.text = string.Empty + date.Month + "/" + date.Day + " " + date.Hour + "時まで";
            }
        }
    }

    public bool NewMark
    {
        get { return this.toggleNewMark.actived; }
        set { this.toggleNewMark.actived = value; }
    }

    public void OnClick_Item()
    {
        // The product is stored in the shared shop work before the confirmation dialog is
        // requested.
        masterDataManager.shopWork.ProductList = this.m_Product;

        // 確認ダイアログを開く
        RsGUIManager.ReqDialog("BlackMarket/UIDialogBlackMarketItemBuyConfirm", true);
    }
}
