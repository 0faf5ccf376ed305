/*
 * Shows a shop product as a card summary and opens a card detail dialog for it. The Product must
 * be set before SetView, which shows the first acquire entry's assetValue as the card id. A null
 * product or an empty list leaves the view untouched.
 */
using UnityEngine;

public class UIPartsBlackMarketArmorExchange : MonoBehaviour
{
	[SerializeField]
	private UIViewCardSummary viewCardSummary; // カード画像表示


	private uShopListProductList m_Product;

	public uShopListProductList Product 
	{
		set { m_Product = value; }
	}
	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetView()
	{
		if (m_Product == null)
		{
			return;
		}

		if (m_Product.acquireList.Count > 0)
		{
			uShopListAssetData card = m_Product.acquireList[0];

			// カード画像
			viewCardSummary.CardId = card.assetValue;
		}
	}

	/// <summary>
	/// 詳細ボタン
	/// </summary>
	public void OnClick_Detail()
	{
		UIDialogExchangeDetailCardFromTicket dialog = RsGUIManager.ReqDialog<UIDialogExchangeDetailCardFromTicket>("Exchange/UIDialogExchangeDetailCardFromTicket", true, null, null);
		// The dialog receives the same product before its own SetView runs.
		dialog.Product = m_Product;
		dialog.SetView();
	}
}
