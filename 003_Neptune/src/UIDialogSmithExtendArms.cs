/*
 * Shows how much the player's card slot cap grows and what it costs in crystals, then spends the
 * crystals through a shop exchange. Init requests one shop's product list and polls every frame
 * until a callback sets __apiSuccessed. cbSuccessShopList then totals the crystal cost and slot
 * gain, and Init fills the before and after labels from playerInfo. The exec button either sends
 * the exchange together with a user status refresh, or opens the shop dialog when crystals run
 * short. Calbcack_Shop and cbSuccessShopExchange re-read playerInfo to refresh the labels and the
 * toggle state.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// UIDialogSmithExtendArms
/// </summary>
public class UIDialogSmithExtendArms : UIDialog
{
	[SerializeField]
	private UILabel labelOwnedFram;
	[SerializeField]
	private UILabel labelOwnedFramAfter;
	[SerializeField]
	private UILabel labelOwnedCrystal;
	[SerializeField]
	private UILabel labelOwnedCrystalAfter;
	[SerializeField]
	private UILabel labelBtnMessage;
	[SerializeField]
	private UILabel labelBtnYesMessage;
	[SerializeField]
	private UILabel labelBtnCancellMessage;
	[SerializeField]
	private UILabel labelMaxCardNum;
	[SerializeField]
	private UIToggleGroup toggleGroupExecBtn;

	/// <summary>
	/// Player's card slot cap, read from playerInfo in Init and read again after a successful
	/// exchange.
	/// </summary>
	private int __selfCardMaxCount;
	private int __selfCrystalCount;	

	/// <summary>
	/// Both totals are only added to, in cbSuccessShopList, summed over every product's needList
	/// and acquireList entries.
	/// </summary>
	private int __useCrystalCount = 0;
	private int __addCardCount = 0;
	private int __shopExchangeId;
	/// <summary>
	/// Both the success and the failure callback of the shop list set this, so the wait loop in
	/// Init ends either way.
	/// </summary>
	private bool __apiSuccessed = false;

	protected override IEnumerator Init()
	{
		APIRequestShopList request = new APIRequestShopList();
		request.shopType = 2;
		request.shopIdList = new System.Collections.Generic.List<object>();
		request.shopIdList.Add(8);

		APIAgent.Instance.Access(
			request,
			(uShopList res) => {
				cbSuccessShopList();
			},
			(APIError e) => {
				cbFailedShopList();
			});

		// Polls once per frame. On failure, cbFailedShopList has already requested the back action
		// before Init goes on to fill the labels.
		while (!__apiSuccessed)
		{
			yield return null;
		}

		// テキスト入力
		labelMaxCardNum.text = string.Format("{0}", CardData.MAX_CARD_NUMBER);

		//武具拡張数
		__selfCardMaxCount = masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;
		labelOwnedFram.text = __selfCardMaxCount.ToString();
		labelOwnedFramAfter.text = (__selfCardMaxCount + __addCardCount).ToString();
		//必要クリスタル
		__selfCrystalCount = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		labelOwnedCrystal.text = __selfCrystalCount.ToString();
		// Clamped for display: 10 crystals at cost 4 shows "6", while 3 crystals at cost 5 shows
		// "0".
		labelOwnedCrystalAfter.text = (__selfCrystalCount - __useCrystalCount) > 0 ? (__selfCrystalCount - __useCrystalCount).ToString() : "0";

		//クリスタル少ない
		if (__selfCrystalCount < 1)
		{
			// Index 1 is the exec button's alternate state, paired with the shortage text.
			// Calbcack_Shop and cbSuccessShopExchange set it back to 0. Only a count below 1
			// triggers it here, not a count below the cost.
			toggleGroupExecBtn.indexValue = 1;
			if (labelBtnMessage)
			{
				labelBtnMessage.text = "クリスタルが足りません";
			}
			if (labelBtnCancellMessage)
			{
				labelBtnCancellMessage.text = "キャンセル";
			}
		}
		yield return null;
	}

	/// <summary>
	/// "OnClick_YesBtn" - callback
	/// </summary>
	private void OnClick_ExecButton()
	{
		// Needs at least one crystal and no fewer than the cost. For example, 4 crystals at cost 5
		// goes to the shop dialog instead.
		if (__selfCrystalCount > 0 && __selfCrystalCount >= __useCrystalCount)
		{
			System.Collections.Generic.List<APIRequestBase> list = new System.Collections.Generic.List<APIRequestBase>();
			APIRequestShopExchange req = new APIRequestShopExchange();
			req.shopExchangeId = __shopExchangeId;
			list.Add(req);

			// Batched with the exchange so that playerInfo already holds the new crystal count and
			// slot cap when cbSuccessShopExchange reads them.
			list.Add(new APIRequestUserStatus());

			APIAgent.Instance.Access(
				list,
				(uRewardList res) => {
					cbSuccessShopExchange();
				},
				(APIError e) => {
					cbFailedShopExchange();
				});
		}
		else
		{
			// Calbcack_Shop is passed as this dialog's callback.
			UIDialogShop dialog = RsGUIManager.ReqDialog<UIDialogShop>("Others/UIDialogShop", false, Calbcack_Shop, null);
		}
	}

	/// <summary>
	/// Shop dialog - callback
	/// </summary>
	private void Calbcack_Shop(int _v)
	{
		// Refreshes only when the player now has more than zero crystals; this check does not
		// compare the count against the cost.
		if (masterDataManager.Instance.UserStatus.playerInfo.crystal > 0)
		{
			__selfCrystalCount = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			if (labelBtnMessage)
			{
				labelBtnMessage.text = string.Empty;
			}
			labelOwnedCrystal.text = __selfCrystalCount.ToString();
			labelOwnedCrystalAfter.text = (__selfCrystalCount - __useCrystalCount) > 0 ? (__selfCrystalCount - __useCrystalCount).ToString() : "0";

			toggleGroupExecBtn.indexValue = 0;
		}
	}

	/// <summary>
	/// Cbs the success shop list.
	/// </summary>
	private void cbSuccessShopList()
	{
		uShopListData _shopListData = masterDataManager.Instance.GetShopListDataExchange();
		// Each product overwrites shopWork.ProductList and __shopExchangeId, so the last product
		// in the list decides the exchange id while the costs add up over all products.
		foreach (uShopListProductList _producList in _shopListData.productList)
		{
			masterDataManager.shopWork.ProductList = _producList;

			__shopExchangeId = _producList.shopExchangeId;
			foreach (uShopListAssetData _needList in _producList.needList)
			{
				__useCrystalCount += _needList.assetNum;
			}
			foreach (uShopListAssetData _acquireList in _producList.acquireList)
			{
				__addCardCount += _acquireList.assetNum;
			}
		}
		__apiSuccessed = true;
	}

	/// <summary>
	/// Cbs the success shop exchange.
	/// </summary>
	private void cbSuccessShopExchange()
	{
		__selfCrystalCount = masterDataManager.Instance.UserStatus.playerInfo.crystal;
		if (labelBtnMessage)
		{
			labelBtnMessage.text = string.Empty;
		}

		labelOwnedCrystal.text = __selfCrystalCount.ToString();
		labelOwnedCrystalAfter.text = (__selfCrystalCount - __useCrystalCount) > 0 ? (__selfCrystalCount - __useCrystalCount).ToString() : "0";

		__selfCardMaxCount = masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount;
		labelOwnedFram.text = __selfCardMaxCount.ToString();
		// Capped at CardData.MAX_CARD_NUMBER. For example, a cap of 100 with 95 slots plus 10
		// gives 100.
		int after = (__selfCardMaxCount + __addCardCount) > CardData.MAX_CARD_NUMBER ? CardData.MAX_CARD_NUMBER : (__selfCardMaxCount + __addCardCount);
		labelOwnedFramAfter.text = after.ToString();

		toggleGroupExecBtn.indexValue = 0;
		// Checked again after spending, so the shortage state returns if the exchange used up the
		// crystals.
		if (masterDataManager.Instance.UserStatus.playerInfo.crystal < 1)
		{
			if (labelBtnMessage)
			{
				labelBtnMessage.text = "クリスタルが足りません";
			}
			toggleGroupExecBtn.indexValue = 1;
		}

		UIDialogMsg.ShowDialog(string.Empty, "武具所持枠が拡張されました", UIDialog.CommandType.OK,
		(int _rv) =>
		{
			// The second message appears only once the slot cap has reached the maximum, and its
			// OK closes this dialog. Otherwise the dialog stays open for another exchange.
			if (masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount >= CardData.MAX_CARD_NUMBER)
				UIDialogMsg.ShowDialog(string.Empty, "武具所持枠が最大になりました", UIDialog.CommandType.OK,
				(int y) =>
				{
					this.OnClick_BackButton();
				});
		});
	}

	/// <summary>
	/// Cbs the failed shop list.
	/// </summary>
	private void cbFailedShopList()
	{
		// The flag is set before going back so that the wait loop in Init stops.
		__apiSuccessed = true;
		this.OnClick_BackButton();
	}

	/// <summary>
	/// Cbs the failed shop exchange.
	/// </summary>
	private void cbFailedShopExchange()
	{
	}
}
