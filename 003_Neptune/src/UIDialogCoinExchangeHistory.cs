/*
 * Shows a coin-exchange history list. Init waits one frame, picks the dialog title and shop id
 * from NeedType, and requests that shop's history. On success it builds one row per entry, reading
 * the entries from masterDataManager's shared data rather than from the response object. NeedType
 * must be set before Init runs; a NeedType other than the two handled sets no title and no shop id
 * here. The rows go under the grid, and the grid is laid out once after all rows are added.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// コイン交換履歴リスト
/// </summary>
public class UIDialogCoinExchangeHistory : UIDialog
{
	// HISTORY 生成用
	[SerializeField] protected UIGrid m_gridRecipeHistory; // recipe history grid
	[SerializeField] UILabel LabelTitle;

	// exhange list
	uShopListData m_exchangeData;

	/// <summary>
	/// Chooses both the title and the history shop: GOLD_COIN maps to shop 7 and PLUTINAM_COIN to
	/// shop 4.
	/// </summary>
	public UIPartsExchangeItem.ExchangeNeedType NeedType;

	protected override IEnumerator Init()
	{
		yield return null;

		// 店ID設定
		APIAccessParameter param = new APIAccessParameter();

		switch (NeedType)
		{
			case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
				LabelTitle.text = "レアコイン交換履歴";
				param.m_nShopExchangeId = 7;
				break;
			case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
				LabelTitle.text = "ギルコイン交換履歴";
				param.m_nShopExchangeId = 4;
				break;
		}

		// Only the shop id is carried from param into the request.
		APIRequestShopExchangeHistory request = new APIRequestShopExchangeHistory();
		request.shopId = param.m_nShopExchangeId;

		// 交換履歴を取得
		APIAgent.Instance.Access<uExchangeHistory>(
			request,
			res =>
			{
				//履歴一覧
				cbSuccessForHistoryList();
				return;
			},
			err =>
			{
				// 取得失敗
				cbErrorForShopList();
				return;
			}
		);
	}

	void cbSuccessForHistoryList()
	{
		// 履歴一覧生成
		CreateRecipeHistoryList();
	}

	void cbErrorForShopList()
	{
	}

	void CreateRecipeHistoryList()
	{
		// Each history entry yields exactly one row, and only the first element of its assetList
		// is shown.
		foreach (uExchangeHistoryData history in masterDataManager.Instance.ExchangeHistory.exchangeHistory)
		{
			// HISTORY 生成
			UIPartsCoinExchangeHistory exchangeHistory = 
				RsGUIManager.CreateUI<UIPartsCoinExchangeHistory>("UIPartsCoinExchangeHistory", m_gridRecipeHistory.gameObject);
			exchangeHistory.HistoryTime = history.createTime;
			exchangeHistory.AssetCategoryId = history.assetList[0].assetCategoryId;
			exchangeHistory.AssetValue = history.assetList[0].assetValue;
		}
		// Repositioning once after every row is created lays out the whole grid in a single pass.
		m_gridRecipeHistory.Reposition();
	}

	protected override void OnEnable() { base.OnEnable(); }
	protected override void OnDisable() { base.OnDisable(); }
	protected override void OnShown() { base.OnShown(); }
	protected override void OnHidden() { base.OnHidden(); }
	public override void OnClick_BackButton() { base.OnClick_BackButton(); }

}
