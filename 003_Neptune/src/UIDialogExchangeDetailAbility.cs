/*
 * Shows the detail and confirmation dialog for trading coins or crystals for an ability, then runs
 * the trade on the server. SetView reads the selected product from
 * masterDataManager.shopWork.ProductList and resolves the ability from its first acquire entry. It
 * fills the labels for the currency chosen through NeedType, works out how much is owned minus how
 * much is needed, and picks the sold-out, shortage or buy layout. SetView sets m_isInitialized
 * when it finishes, and Init waits for that flag before the canvas animates in. OnClick_ExecButton
 * sends the exchange together with a user status request; on success it closes the dialog,
 * refreshes the lists, shows the reward message and reloads the ability list and user status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// **************************************************
// ソーシャルゲーム フレームワーク [Rocket Slime]
// **************************************************
// UIDialogExchangeDetailAbility
// アビリティ交換詳細（規定個数所持で交換可能な場合）
// **************************************************

public class UIDialogExchangeDetailAbility : UIDialog
{
	/// <summary>
	/// Write-only. It must be assigned before SetView runs, because SetView's switch reads needType
	/// to choose labels, the holdings source and the layout.
	/// </summary>
	public UIPartsExchangeItem.ExchangeNeedType NeedType
	{
		set {
			needType = value;
		}
	}

    /// <summary>
    /// レイアウト
    /// </summary>
    [SerializeField]
    UICanvasWidgetBase canvas = null;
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
    /// 詳細テクスチャ
    /// </summary>
    [SerializeField]
    UITexture      detailTexture = null;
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
    /// 必要コインチェンジトグル
    /// 使わない。メッセージの表示を変えるだけ。
    /// </summary>
    [SerializeField]
    UICompositeToggle ToggleNeed = null;

    [SerializeField]
    UICompositeToggle ToggleHave = null;
    [SerializeField]
    UICompositeToggle ToggleBuyLabel = null;
    /// <summary>
    /// はいボタン
    /// </summary>
    [SerializeField]
    UICompactToggle BtnYes = null;
    [SerializeField]
    UILabel ItemName = null;
    [SerializeField]
    UILabel ItemDetail = null;
    [SerializeField]
    GameObject CrystalIcon = null;

    /// <summary>
    /// 交換数
    /// </summary>
    int resultNum = 0;
    /// <summary>
    /// 交換するコイン
    /// </summary>
    UIPartsExchangeItem.ExchangeNeedType needType;

    /// <summary>
    /// The ability resolved by SetView; cbSuccessForShopExchange reuses its title in the reward
    /// message.
    /// </summary>
    AbilityData abilityData;
    /// <summary>
    /// Init yields until this is true. SetView clears it at the start and sets it only after it
    /// runs to the end.
    /// </summary>
    bool m_isInitialized = false;
    /// <summary>
    /// 交換ID
    /// </summary>
    int shopExchangeId = -1;
    /// <summary>
    /// The pattern value sent with the exchange request. SetView overwrites it from needList, and
    /// it stays 1 when every need entry has pattern 1.
    /// </summary>
    int exchangePattern = 1;

    #region UIDialog functions

    public void SetView()
    {
        // Clearing the flag first means that a repeat call (for example from the crystal shop
        // callback) is treated as not yet initialised until it finishes.
        m_isInitialized = false;

        uShopListProductList productList = masterDataManager.shopWork.ProductList;

        // A missing product list returns silently and leaves the widgets and the flag as they are.
        if (productList == null) return;
        
        

        shopExchangeId = productList.shopExchangeId;
        // Only the first acquire entry is used. This assumes acquireList has at least one element.
        uShopListAssetData acquireAsset = productList.acquireList[0];
        if (acquireAsset == null){
            LogHelper.Log("dev_log @@@@@ NO assetData");
            return;
        }
        abilityData = 
            masterDataManager.Instance.GetAbilityData(acquireAsset.assetValue);
        if(abilityData == null){
            LogHelper.Log("dev_log @@@@@ NO abilityData : "+acquireAsset.assetValue);
            // Pressing OK on the error dialog closes this dialog through OnClick_BackButton.
            UIDialogMsg.ShowDialog("error","マテリアルデータが見つかりませんでした",UIDialog.CommandType.OK,
                                   delegate (int x) {
                                       OnClick_BackButton();
                                   });
            return;
        }
        ItemName.text = abilityData.AbilityTitle;
        ItemDetail.text = abilityData.AbilityDetail;
        // The icon loads asynchronously, so the texture is assigned whenever the callback fires. A
        // null texture or an unassigned detailTexture leaves the widget unchanged.
        RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(acquireAsset.assetValue, delegate (UnityEngine.Texture2D texture)
                                                                  {
                                                                      if (texture != null && detailTexture != null)
                                                                      {
                                                                          detailTexture.mainTexture = texture;
                                                                      }
                                                                  });

        int haveNum = 0;
        int needNum = 0;
        // The default pattern is 1. The loops below replace it only with a need entry whose
        // pattern differs from 1.
        int pattern = 1;

		// Each coin case reads holdings from the user item with a fixed id, and a missing item
		// counts as 0. The CRYSTAL case reads playerInfo.crystal instead. A value outside these
		// four cases leaves haveNum and needNum at 0.
		switch (needType)
        {
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
            LabelTitle.text = "ゴールドメダルで交換";
            LabelNeedLabel.text = "必要ゴールドメダル";
            LabelOwnLabel.text = "所持ゴールドメダル";

            // The index picks which coin variant the need and have toggles show. ToggleBuyLabel
            // starts at 0 and is changed to 1 later if there is a shortage.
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
                // Needs add up across every entry. For example, entries of 100 and 50 give needNum
                // 150.
                needNum += asset.assetNum;
                
                // The last entry whose pattern is not 1 wins. For example, patterns 1, 3, 2 give
                // 2.
                if(asset.pattern != 1){
                    pattern = asset.pattern;
                }
            }
            // N0 adds group separators under the current culture (12345 becomes "12,345"). The
            // bracketed prefix and "[-]" colour the text and then close the colour.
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
                if(asset.pattern != 1){
                    pattern = asset.pattern;
                }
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
                if(asset.pattern != 1){
                    pattern = asset.pattern;
                }
            }
            LabelNeedNum.text = "[ffd400]" + needNum.ToString("N0") + "[-]";
            LabelOwnNum.text = "[ffd400]" + haveNum.ToString("N0") + "[-]";
            break;

		case UIPartsExchangeItem.ExchangeNeedType.CRYSTAL:
			LabelTitle.text = "アビリティを購入";
			LabelNeedLabel.text = "必要クリスタル";
			LabelOwnLabel.text = "所持クリスタル";

            // Crystals hide both coin toggles and show the crystal icon in their place.
            // ToggleBuyLabel uses variant 3.
            ToggleNeed.gameObject.SetActive(false);
            ToggleHave.gameObject.SetActive(false);
            CrystalIcon.SetActive(true);

			ToggleBuyLabel.indexValue = 3;

			haveNum = masterDataManager.Instance.UserStatus.playerInfo.crystal;

			// 必要数
			foreach( uShopListAssetData asset in productList.needList )
			{
				needNum += asset.assetNum;
                if(asset.pattern != 1){
                    pattern = asset.pattern;
                }
			}
			// The crystal counts use a different colour tag from the coin cases.
			LabelNeedNum.text = "[ffffff]" + needNum.ToString("N0") + "[-]";
			LabelOwnNum.text = "[ffffff]" + haveNum.ToString("N0") + "[-]";
			break;
        }
        // Stored so that OnClick_ExecButton sends the pattern derived here.
        exchangePattern = pattern;

        // The remaining count. For example, limit 5 with 3 used gives 2. It is only shown or
        // checked when exchangeLimit is positive; 0 or below means no limit.
        int surplusCnt = productList.exchangeLimit - productList.exchangeCnt;

        // A negative value means a shortage. For example, owning 80 with 150 needed gives -70.
        resultNum = haveNum - needNum;

        // 交換残り回数の表示
        if (productList.exchangeLimit > 0)
            LabelSurplusNum.text = "残り [ffcc00]" + surplusCnt.ToString("N0") + "[-]個";
        else
            LabelSurplusNum.text = "制限なし";

        // もう個数制限で交換できない
        if (productList.exchangeLimit > 0 && surplusCnt<= 0)
        {
            // Sold-out layout. The buy and need/have groups are hidden, and nonNeedObj is left as
            // it was.
            buyObj.SetActive(false);
            needHaveObj.SetActive(false);
            soldOutObj.SetActive(true);
        }
        else
        {
            // 交換個数が足りていない場合
            if (resultNum< 0)
            {
                // A crystal shortage swaps the buy group for nonNeedObj. A coin shortage keeps the
                // buy group visible but deactivates BtnYes and switches the buy label to variant
                // 1.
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
                // This overwrites the owned count set in the switch with a different colour to
                // mark the shortage.
                LabelOwnNum.text = "[ff005a]" + haveNum.ToString("N0") + "[-]";
            }
            else
            {
                // BtnYes and every group are set explicitly, because a repeat SetView (after
                // buying crystals) may follow a run that deactivated or hid them.
                BtnYes.Active( true );
                buyObj.SetActive(true);
                needHaveObj.SetActive(true);
                soldOutObj.SetActive(false);
                nonNeedObj.SetActive(false);

                LabelConfirm.text = masterDataManager.GetBuyExchangeConfrimMessage(needType,"アビリティ");
            }
        }

        // Setting this last lets Init proceed only after every label and layout choice above is
        // done.
        m_isInitialized = true;
    }

    /// <summary>
    /// Yields one frame at a time until SetView completes, then plays the canvas entry.
    /// </summary>
    protected override IEnumerator Init()
    {
        while (!m_isInitialized)
        {
            yield return null;
        }

        // 出現
        canvas.CanvasIn();

        yield break;
    }

    /// <summary>
    /// Starts the fade-in coroutine once the dialog reports it is shown.
    /// </summary>
    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
    }

    IEnumerator co_ShownCanvasAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Opens the shop dialog. Its callback reruns SetView, so the crystal count, the shortage state
    /// and the buttons are recalculated when the shop returns.
    /// </summary>
    private void OnClick_CrystalBuyButton()
    {
		string resource = "Others/UIDialogShop";
        UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>( resource, false, delegate(int x) {
            // データを再取得し更新する
            SetView();
        });

    }

    /// <summary>
    /// Checks resultNum again at tap time. The exchange (one unit, with the stored id and pattern)
    /// and a user status request go out in one Access call.
    /// </summary>
    void OnClick_ExecButton(){
        if (resultNum >= 0)
        {
            List<APIRequestBase> apiList = new List<APIRequestBase>();
            APIRequestShopExchange apiShopExchange = new APIRequestShopExchange();
            apiShopExchange.shopExchangeId = shopExchangeId;
            apiShopExchange.pattern = exchangePattern;
            apiShopExchange.exchangeCnt = 1;
            apiList.Add(apiShopExchange);
            apiList.Add(new APIRequestUserStatus());

            APIAgent.Instance.Access<uRewardList>(apiList,
                                                  delegate(uRewardList res) {
                                                      cbSuccessForShopExchange();
                                                  },
                                                  delegate(APIError e) {
                                                      cbErrorForShopExchange();
                                                  });
        }
        else
        {
            // Shortage path. Pressing OK pops a dialog through RsGUIManager.BackDialog.
            UIDialogMsg.ShowDialog(string.Empty,  masterDataManager.GetShortageMessage(needType), UIDialog.CommandType.OK, delegate(int n)
            {
                RsGUIManager.BackDialog();
            });
        }

    }

    /// <summary>
    /// 交換が成功した際に呼び出し
    /// </summary>
    private void cbSuccessForShopExchange()
    {
        LogHelper.Log("Success Exchange");
        // Both messages are built before BackDialog. The reward message uses message id 18 with
        // the ability title.
        string resultStr = masterDataManager.GetRewardMessage(18,abilityData.AbilityTitle) + "\n";

        // The receive-place text depends on the current product's prizeReceiveFlg.
        string receivedStr = masterDataManager.GetBuyExchangeRecivePlaceMessage(masterDataManager.shopWork.ProductList.prizeReceiveFlg);

        // This dialog closes first. The broadcast then reaches every object under the panel root,
        // and DontRequireReceiver keeps objects without UpdateList from raising errors.
        RsGUIManager.BackDialog();

        // リストの更新
        panel.root.BroadcastMessage("UpdateList", SendMessageOptions.DontRequireReceiver);

        //成功メッセージを表示してからアイテムを更新しましょう


        UIDialogMsg.ShowDialog(string.Empty, resultStr, receivedStr,  UIDialog.CommandType.OK, delegate(int x) 
        {
            //アビリティリストの読み込み
            APIAccessParameter param = new APIAccessParameter();
            param.m_nTargetUserId = masterDataManager.Instance.UserStatus.playerInfo.userId;

            // Requests the ability list after the user presses OK. Both handlers are empty, so
            // nothing here uses the result.
            APIRequestAbilityList apiAbilityListConfirm = new APIRequestAbilityList();
            APIAgent.Instance.Access<uAbilityList>( apiAbilityListConfirm,
                                                   delegate(uAbilityList res) {
                                                       
                                                   },
                                                   delegate(APIError error) {
                                                       
                                                   }
                                                   );


            // クリスタルの数だけ変更したいので、UserStatusを読み込み直す。
            APIAgent.Instance.AccessUserStatusOnly(delegate(uUserStatus res) {
                                                       // The success and failure handlers for this user
                                                       // status reload are empty.
                                                       cbSuccessForItemList();
                                                   },
                                                   delegate(APIError e) {
                                                       cbErrorForItemList();
                                                   }, false);
        });
    }
    /// <summary>
    /// 交換が失敗した際に呼び出し
    /// </summary>
    void cbErrorForShopExchange()
    {
        // A failed exchange is only logged, and the dialog stays as it is.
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
