/*
 * Shows the confirmation dialog for trading coins for a weapon or accessory card, with every value
 * supplied by the caller through SetView. SetView points the card summary at the card, fills the
 * need and owned counts and captions, stores the exchange id, and disables the Yes button when
 * coins fall short. OnClick_ExecButton sends the exchange with a user status request. On success
 * it shows a reward message built from the summary's name text, and after OK it fetches the item
 * list; either outcome of that fetch closes the dialog.
 */
using System.Collections.Generic;
using UnityEngine;


// **************************************************
// ソーシャルゲーム フレームワーク [Rocket Slime]
// **************************************************
// UIDialogExchangeDetailArms
// 武器 アクセサリ交換詳細（規定個数所持で交換可能な場合）
// **************************************************

public class UIDialogExchangeDetailArms : UIDialog
{
	#region Variables

    /// <summary>
    /// 詳細カードサマリー
    /// </summary>
    [SerializeField] private UIViewCardEnhanceSummary viewCardEnhanceSummary = null;

    /// <summary>
    /// 必要コインラベル
    /// </summary>
    [SerializeField] private UILabel LabelNeedCoinLabel = null;

    /// <summary>
    /// 必要コイン数
    /// </summary>
    [SerializeField] private UILabel LabelNeedCoinNum = null;

    /// <summary>
    /// 所持コインラベル
    /// </summary>
    [SerializeField] private UILabel LabelOwnCoinLabel = null;

    /// <summary>
    /// 所持コイン数
    /// </summary>
    [SerializeField] private UILabel LabelOwnCoinNum = null;

    /// <summary>
    /// 確認メッセージ
    /// </summary>
    [SerializeField] private UILabel LabelConfirm = null;

    /// <summary>
    /// はいボタン
    /// </summary>
    [SerializeField] private UICompactToggle BtnYes = null;

    // Member
    
	/// <summary>
	/// 交換数
	/// </summary>
	int resultCoinNum = 0;
    /// <summary>
    /// 交換ID
    /// </summary>
    int shopExchangeId = -1;
 
	#endregion

	#region UIDialog function



    /// <summary>
    /// Needs no shop state: every value comes from the arguments. Only the shortage case touches
    /// LabelConfirm and BtnYes; otherwise they keep whatever state they already have.
    /// </summary>
    public void SetView( int _cardId, int _ownCoinNum, int _needCoinNum, int _shopExchangeId, UIPartsExchangeItem.ExchangeNeedType _needType )
    {
        viewCardEnhanceSummary.CardId = _cardId;

        // For example, 1500 becomes "1,500 個" with the current culture's group separator.
        LabelNeedCoinNum.text = _needCoinNum.ToString("N0") + " 個";
        LabelOwnCoinNum.text = _ownCoinNum.ToString("N0") + " 個";
 
       // どのタイプのコインなのか
        switch (_needType)
		{
		case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
			LabelNeedCoinLabel.text = "必要レアコイン：";
			LabelOwnCoinLabel.text = "所持レアコイン：";
            break;

		case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
			LabelNeedCoinLabel.text = "必要ギルドコイン：";
			LabelOwnCoinLabel.text = "所持ギルドコイン：";
            break;

		case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
			LabelNeedCoinLabel.text = "必要バトルコイン：";
			LabelOwnCoinLabel.text = "所持バトルコイン：";
			break;
		}


        // For example, owning 30 with 50 needed gives -20, which takes the shortage branch.
        resultCoinNum = _ownCoinNum - _needCoinNum;

        // 交換個数が足りていない場合
        if (resultCoinNum < 0)
        {
            LabelConfirm.text = "必要なコインが足りません";
			BtnYes.Deactive( true );
        }
        // Stored for OnClick_ExecButton, which sends it as the exchange id.
        shopExchangeId = _shopExchangeId;
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Opens the card detail dialog for the card currently shown in the summary.
    /// </summary>
    void OnClick_DetailButton()
    {
		string resource = "UIDialogCardDetail";
        UIDialogCardDetail dialog = RsGUIManager.ReqDialog<UIDialogCardDetail>( resource, true );
        dialog.CardId = viewCardEnhanceSummary.CardId;
    }
	/// <summary>
	/// Unlike the sibling dialogs, only shopExchangeId is set on the request. pattern and
	/// exchangeCnt keep whatever APIRequestShopExchange starts with.
	/// </summary>
	void OnClick_ExecButton()
	{
		if (resultCoinNum >= 0)
        {
                List<APIRequestBase> apiList = new List<APIRequestBase>();
                APIRequestShopExchange apiShopExchange = new APIRequestShopExchange();
                apiShopExchange.shopExchangeId = shopExchangeId;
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
            // The shortage dialog's callback does nothing, so this dialog stays open.
            UIDialogMsg.ShowDialog(string.Empty, "コインが足りません", UIDialog.CommandType.OK, delegate(int x)
            {
            });
        }
	}


    /// <summary>
    /// 交換が成功した際に呼び出し
    /// </summary>
    void cbSuccessForShopExchange()
    {
		string resultStr = string.Empty;

		// If both a UILabel name and a TextMeshPro name exist, the TextMeshPro text wins because
		// it is assigned second. If neither exists, resultStr stays empty.
		if(viewCardEnhanceSummary.labelName != null)
		{
			resultStr = masterDataManager.GetRewardMessage(1,viewCardEnhanceSummary.labelName.text) + "\n";
		}
		if(viewCardEnhanceSummary.textMeshProName != null)
		{
			resultStr = masterDataManager.GetRewardMessage(1,viewCardEnhanceSummary.textMeshProName.text) + "\n";
		}


		// Reads shopWork.ProductList even though SetView does not use it, so that list must be set
		// when the exchange succeeds.
		string receivedStr = masterDataManager.GetBuyExchangeRecivePlaceMessage(masterDataManager.shopWork.ProductList.prizeReceiveFlg);

		UIDialogMsg.ShowDialog(string.Empty,  resultStr, receivedStr, UIDialog.CommandType.OK, delegate(int x) {
            APIRequestItemList apiItemList = new APIRequestItemList();
            // Both item list callbacks call RsGUIManager.BackDialog, so the dialog closes whether
            // the fetch succeeds or fails.
            APIAgent.Instance.Access<uUserItemList>(apiItemList, cbSuccessForItemList, cbErrorForItemList,null,false,false,false,false,-1,-1,0f,false);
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
    void cbSuccessForItemList(uUserItemList res)
    {
        // リストの更新
        RsGUIManager.BackDialog();
    }

    /// <summary>
    /// アイテムリストの取得に失敗した際に呼び出し
    /// </summary>
    void cbErrorForItemList(APIError e)
    {
        // リストの更新
        RsGUIManager.BackDialog();
    }
    #endregion
}
