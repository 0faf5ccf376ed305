/*
 * Shows the confirmation dialog for trading coins or crystals for a job avatar, then runs the
 * trade on the server. SetView reads the selected product from
 * masterDataManager.shopWork.ProductList, resolves the avatar from the first acquire entry and
 * passes its job and avatar ids to the summary view. It fills the labels for the currency set
 * through NeedType, chooses the sold-out, shortage or buy layout from owned minus needed and the
 * exchange limit, and loads a banner material keyed by the exchange id. OnClick_ExecButton sends
 * the exchange with a user status request. After the success message it reloads the status, closes
 * the dialog, broadcasts UpdateList and fetches the job avatar list.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIDialogExchangeDetailAvatar : UIDialog
{

    /// <summary>
    /// Write-only. It must be set before SetView, whose switch reads needType.
    /// </summary>
    public UIPartsExchangeItem.ExchangeNeedType NeedType
    {
        set {
            needType = value;
        }
    }

    /// <summary>
    /// ジョブサマリー
    /// </summary>
    [SerializeField]
    UIViewMyJobSummary viewMyJobSummary = null;
    /// <summary>
    /// 売り切れゲームオブジェクト
    /// </summary>
    [SerializeField]
    GameObject soldOutObj = null;
    /// <summary>
    /// [交換しない]ゲームオブジェクト
    /// </summary>
    [SerializeField]
    GameObject nonNeedObj = null;
    /// <summary>
    /// [交換する]ゲームオブジェクト
    /// </summary>
    [SerializeField]
    GameObject buyObj = null;
    /// <summary>
    /// [交換して確認する]ゲームオブジェクト
    /// </summary>
    [SerializeField]
    GameObject needHaveObj = null;
    /// <summary>
    /// アバター詳細テクスチャ
    /// </summary>
    [SerializeField]
    UITexture avatarDetailTexture = null;
    /// <summary>
    /// タイトル
    /// </summary>
    [SerializeField]
    UILabel LabelTitle = null;
    /// <summary>
    /// 必要ラベル
    /// </summary>
    [SerializeField]
    UILabel LabelNeedLabel = null;
    /// <summary>
    /// 必要数
    /// </summary>
    [SerializeField]
    UILabel LabelNeedNum = null;
    /// <summary>
    /// 所持ラベル
    /// </summary>
    [SerializeField]
    UILabel LabelOwnLabel = null;
    /// <summary>
    /// 所持数
    /// </summary>
    [SerializeField]
    UILabel LabelOwnNum = null;
    /// <summary>
    /// 確認メッセージ
    /// </summary>
    [SerializeField]
    UILabel LabelConfirm = null;
    /// <summary>
    /// 残り数ラベル
    /// </summary>
    [SerializeField]
    UILabel LabelSurplusNum = null;
    /// <summary>
    /// はいボタン
    /// </summary>
    [SerializeField]
    UICompactToggle BtnYes = null;

    /// <summary>
    /// 必要コインチェンジトグル
    /// 使わない。メッセージの表示を変えるだけ。
    /// </summary>
    [SerializeField]
    UICompositeToggle ToggleNeed = null;

    [SerializeField]
    UICompositeToggle ToggleHave = null;
    [SerializeField]
    UICompositeToggle ToggleBuyLabel = null;
    [SerializeField]
    GameObject CrystalIcon = null;

    /// <summary>
    /// 交換数
    /// </summary>
    int resultNum = 0;
    /// <summary>
    /// 交換ID
    /// </summary>
    int shopExchangeId = -1;

    /// <summary>
    /// 交換するコイン
    /// </summary>
    UIPartsExchangeItem.ExchangeNeedType needType;

    #region UIDialog functions

    /// <summary>
    /// There is no readiness flag here. Each early return below is silent and leaves the labels,
    /// the layout and the banner as they were.
    /// </summary>
    public void SetView()
    {
        uShopListProductList productList = masterDataManager.shopWork.ProductList;
        if (productList == null) return;

        shopExchangeId = productList.shopExchangeId;

        // Only the first acquire entry is used, which assumes acquireList is not empty.
        uShopListAssetData acquireAsset = productList.acquireList[0];
        if (acquireAsset == null) return;

        JobAvatarData jobAvatar = masterDataManager.Instance.GetJobAvatarData(acquireAsset.assetValue);

        if (jobAvatar == null) return;

        //皿にアバター情報を適正に表示する処理
        if (viewMyJobSummary != null)
        {
            // The summary receives both ids. OnClock_MaterialDetailButton later reads its JobId,
            // and the success message reads its avatar name label.
            viewMyJobSummary.SetJobAndAvatarId(jobAvatar.JobId, jobAvatar.JobAvatarId);
        }




        int haveNum = 0;       // 所持数
        // Both start at 0 so they can be accumulated. Need type values outside the cases below
        // leave both at 0.
        int needNum = 0;       // 必要数

        // Coin cases read holdings from the user item with a fixed id, and a missing item counts
        // as 0. CRYSTAL reads playerInfo.crystal instead.
        switch (needType)
        {
        case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
            LabelTitle.text = "ゴールドメダルで交換";
            LabelNeedLabel.text = "必要ゴールドメダル";
            LabelOwnLabel.text = "所持ゴールドメダル";

            ToggleNeed.indexValue = 0;
            ToggleHave.indexValue = 0;
            ToggleBuyLabel.indexValue = 0;

            uUserItemListData itemGold = masterDataManager.Instance.GetUserItem(67);
            if (itemGold != null)
                haveNum = itemGold.itemLife;
            else
                haveNum = 0;

            // 必要数
            foreach( uShopListAssetData asset in productList.needList )
            {

                // Needs add up across every entry (for example, 40 + 60 = 100). No pattern is
                // collected, because the exchange request always sends 1.
                needNum += asset.assetNum;

            }
            LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
            LabelOwnNum.text = "[ffd400]" + haveNum.ToString("N0") + "[-]";
            break;

        case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
            LabelTitle.text = "プラチナメダルで交換";
            LabelNeedLabel.text = "必要プラチナメダル";
            LabelOwnLabel.text = "所持プラチナメダル";

            ToggleNeed.indexValue = 1;
            ToggleHave.indexValue = 1;
            ToggleBuyLabel.indexValue = 0;

            itemGold = masterDataManager.Instance.GetUserItem(69);
            if (itemGold != null)
                haveNum = itemGold.itemLife;
            else
                haveNum = 0;

            // 必要数
            foreach( uShopListAssetData asset in productList.needList )
            {

                needNum += asset.assetNum;

            }
            LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
            LabelOwnNum.text = "[ffd400]" + haveNum.ToString("N0") + "[-]";
            break;

        case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
            LabelTitle.text = "ブラックメダルで交換";
            LabelNeedLabel.text = "必要ブラックメダル";
            LabelOwnLabel.text = "所持ブラックメダル";

            ToggleNeed.indexValue = 2;
            ToggleHave.indexValue = 2;
            ToggleBuyLabel.indexValue = 0;

            itemGold = masterDataManager.Instance.GetUserItem(72);
            if (itemGold != null)
                haveNum = itemGold.itemLife;
            else
                haveNum = 0;

            // 必要数
            foreach( uShopListAssetData asset in productList.needList )
            {

                needNum += asset.assetNum;

            }
            LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
            LabelOwnNum.text = "[ffd400]" + haveNum.ToString("N0") + "[-]";
            break;

        case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
            LabelTitle.text = "アビリティを購入";
            LabelNeedLabel.text = "必要クリスタル";
            LabelOwnLabel.text = "所持クリスタル";

            // Crystals hide the coin toggles and show the crystal icon. The buy label uses variant
            // 3.
            ToggleNeed.gameObject.SetActive(false);
            ToggleHave.gameObject.SetActive(false);
            CrystalIcon.SetActive(true);

            ToggleBuyLabel.indexValue = 3;

            haveNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;

            // 必要数
            foreach( uShopListAssetData asset in productList.needList )
            {

                needNum += asset.assetNum;

            }
            LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";
            LabelOwnNum.text = "[ffffff]" + haveNum.ToString("N0") + "[-]";
            break;
        }

        // For example, limit 3 with 3 used gives 0, which with a positive limit selects the
        // sold-out layout.
        int surplusCnt = productList.exchangeLimit - productList.exchangeCnt;
        resultNum = haveNum - needNum;

        // 交換残り回数の表示
        if (productList.exchangeLimit > 0)
            LabelSurplusNum.text = "残り [ffcc00]" + surplusCnt.ToString("N0") + "[-]個";
        else
            LabelSurplusNum.text = "制限なし";

        // もう個数制限で交換できない
        if (productList.exchangeLimit > 0 && surplusCnt<= 0)
        {
            buyObj.SetActive(false);
            needHaveObj.SetActive(false);
            soldOutObj.SetActive(true);
        }
        else
        {
            // 交換個数が足りていない場合
            if (resultNum< 0)
            {
                // A crystal shortage shows nonNeedObj in place of the buy group. A coin shortage
                // keeps the buy group but deactivates BtnYes and sets buy label variant 1.
                if(needType == UIPartsExchangeItem.ExchangeNeedType.CRYSTAL)
                {
                    buyObj.SetActive(false);
                    nonNeedObj.SetActive(true);
                }
                else{
                    buyObj.SetActive(true);
                    BtnYes.Deactive(true);
                    ToggleBuyLabel.indexValue = 1;
                }
                soldOutObj.SetActive(false);
                needHaveObj.SetActive(true);
                
                LabelConfirm.text = masterDataManager.GetShortageMessage(needType);
                LabelOwnNum.text = "[ff005a]" + haveNum.ToString("N0") + "[-]";
            }
            else
            {
                // Every state is set explicitly so that a rerun after the crystal shop undoes an
                // earlier shortage layout.
                BtnYes.Active( true );
                buyObj.SetActive(true);
                needHaveObj.SetActive(true);
                soldOutObj.SetActive(false);
                nonNeedObj.SetActive(false);

                 // The confirmation text uses the "ジョブ" category string.
                 LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage(needType,"ジョブ");
            }

        }
        // ここから下詳細表示
        RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerMaterial(shopExchangeId,
                                                                   delegate (Material material) {
                                                                       // The banner is looked up by shopExchangeId rather
                                                                       // than by the asset value. It is applied as a
                                                                       // material only when both the material and the
                                                                       // widget exist.
                                                                       if (material != null && avatarDetailTexture != null)
                                                                       {
                                                                           avatarDetailTexture.material = material;
                                                                       }
                                                                   });
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    private void OnClick_CrystalBuyButton()
    {
        // Reruns SetView when the shop dialog returns, so the owned crystals and the buttons are
        // refreshed.
        string resource = "Others/UIDialogShop";
        UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>( resource, false, delegate(int x) {
            // データを再取得し更新する
            SetView();
        });
    }

    void OnClock_MaterialDetailButton()
    {
		string resource = "Exchange/UIDialogExchangeDetailJobMaterial";
        // Opens the job material detail dialog on top of this one.
        UIDialogExchangeDetaildJobMaterial dialog= RsGUIManager.ReqDialog<UIDialogExchangeDetaildJobMaterial>( resource, true); // 遷移先の画面へスタックするだけでいい。

		// Uses the job id that SetView passed to the summary.
		dialog.SetView(viewMyJobSummary.JobId);
	}

    void OnClick_ExecButton()
    {
        if (resultNum >= 0)
        {
            List<APIRequestBase> apiList = new List<APIRequestBase>();

            APIRequestShopExchange apiShopExchange = new APIRequestShopExchange();
            apiShopExchange.shopExchangeId = shopExchangeId;
            // The pattern is always 1 and one unit is exchanged per tap.
            apiShopExchange.pattern = 1;
            apiShopExchange.exchangeCnt = 1;
            apiList.Add(apiShopExchange);
            apiList.Add(new APIRequestUserStatus());
            APIAgent.Instance.Access<uRewardList>( apiList,
                                                  delegate(uRewardList res) {
                                                      cbSuccessForShopExchange();
                                                  },
                                                  delegate(APIError e) {
                                                      cbErrorForShopExchange();
                                                  });
        }
        else
        {
            // The shortage dialog's callback is empty, so this dialog stays open.
            UIDialogMsg.ShowDialog(string.Empty, masterDataManager.GetShortageMessage(needType), UIDialog.CommandType.OK, delegate(int x)
            {
            });
        }
    }

    /// <summary>
    /// 交換が成功した際に呼び出し
    /// </summary>
    void cbSuccessForShopExchange()
    {
        // Message id 9 is filled with the avatar name currently shown by the summary label.
        string resultStr = masterDataManager.GetRewardMessage(9,viewMyJobSummary.labelAvatarName.text)+"\n";

        UIDialogMsg.ShowDialog(string.Empty,resultStr, UIDialog.CommandType.OK, delegate(int x) 
                               {
            // The handlers for this user status reload are empty.
            APIAgent.Instance.AccessUserStatusOnly(delegate(uUserStatus res) {
                cbSuccessForItemList();
            },
            delegate(APIError e) {
                cbErrorForItemList();
            }, false);
			// Closes a dialog, then broadcasts UpdateList to every object under the panel root;
			// objects without the method are skipped.
			RsGUIManager.BackDialog();
			// リストの更新
			panel.root.BroadcastMessage("UpdateList", SendMessageOptions.DontRequireReceiver);

			// Fetches the current user's job avatar list. Each callback calls
			// RsGUIManager.BackDialog again, on top of the call above.
			APIRequestJobAvatarList jobAvatarList = new APIRequestJobAvatarList();	// アバター情報を取得
			jobAvatarList.targetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;
            APIAgent.Instance.Access<uJobAvatarList>( jobAvatarList,
													  delegate(uJobAvatarList res) {
													  RsGUIManager.BackDialog();
                                                  },
                                            delegate(APIError error) {
                RsGUIManager.BackDialog();
                                                },
                                            null,
                                            false,
                                            false,
                                            false,
                                            false,
                                            -1,
                                            -1,
                                            0,
                                            false    );


        });
    }

    /// <summary>
    /// 交換が失敗した際に呼び出し
    /// </summary>
    void cbErrorForShopExchange()
    {
        // A failed exchange is only logged, and the dialog stays open.
        LogHelper.Log("Error Exchange");
    }

    /// <summary>
    /// アイテムリストの取得に成功した際に呼び出し
    /// </summary>
    void cbSuccessForItemList()
    {
    }

    /// <summary>
    /// アイテムリストの取得に失敗した際に呼び出し
    /// </summary>
    void cbErrorForItemList()
    {
    }
    #endregion
}
