/*
 * Builds a row of card thumbnails from a list of card ids and shows the chosen card in a summary
 * view. SetLineup clones the cardBase template once for each card found in master data and gives
 * every clone OnClick_Thumbnail as its click handler. Selecting a card highlights only the
 * matching thumbnail, and selectIndex keeps the last asset value so that a repeat click does
 * nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// コンヴォカシート内容変更
/// </summary>
public class UIPartsGachaSheetDetail : UIParts
{
	/// <summary>
	/// ビューカードの表示数.
	/// </summary>
	public const int VIEW_CARD_NUM = 4;

	/// <summary>
	/// カードIDのリスト.
	/// </summary>
	private List<int> cardIds;

	/// <summary>
	/// ビューカードサマリー
	/// </summary>
	[SerializeField]
	private UIViewCardSummary viewCardSummary;

	/// <summary>
	/// カードベース.
	/// </summary>
	[SerializeField]
	private GameObject cardBase;

	/// <summary>
	/// 開いてねコンポーネント.
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleArrowActice;

	/// <summary>
	/// 選択中のインデックス.
	/// </summary>
	private int selectIndex = -1;

	/// <summary>
	/// カードのリスト.
	/// </summary>
	private List<UIPartsGachaOmega72Item> cardList = new List<UIPartsGachaOmega72Item>();

	/// <summary>
	/// スクロールビュー
	/// </summary>
	[SerializeField]
	private UIScrollView scrollView;

	/// <summary>
	/// ドラッググリッド
	/// </summary>
	[SerializeField]
	private UIGrid grid;

	/// <summary>
	/// グリッドのX座標.
	/// </summary>
	private float girdOffsetX = -175.0f;

	/// <summary>
	/// セット
	/// </summary>
	/// <param name="cardIds">カードのリスト</param>
	public void SetView(List<int> cardIds)
	{
		this.cardIds = cardIds;
		// List.Reverse works in place, so the caller's list is reversed too and thumbnails appear
		// in the opposite order; for example, [10, 20, 30] becomes [30, 20, 10].
		this.cardIds.Reverse();

		SetLineup();

		// 先頭のものを表示する
		if (cardList.Count > 0)
		{
			// Selects the first created thumbnail; since selectIndex starts at -1, this call goes
			// through unless that value is -1.
			this.OnClick_Thumbnail(cardList[0].assetValue);
		}
	}

	/// <summary>
	/// ラインナップを生成
	/// </summary>
	private void SetLineup()
	{
		if (cardIds != null)
		{
			foreach (var cardId in cardIds)
			{
				var cardData = masterDataManager.Instance.GetCardData(cardId);
				if (cardData == null)
				{
					// Ids without master data get no thumbnail, so cardList can be shorter than
					// cardIds.
					continue;
				}

				var gameobj = GameObject.Instantiate(this.cardBase.gameObject) as GameObject;
				gameobj.SetActive(true);
				gameobj.transform.parent = this.grid.transform;
				gameobj.transform.localScale = Vector3.one;
				gameobj.transform.localPosition = Vector3.zero;

				var item = gameobj.GetComponent<UIPartsGachaOmega72Item>();
				item.SetView(cardId, OnClick_Thumbnail, true);
				this.cardList.Add(item);
			}
		}

		// With five or more thumbnails (more than VIEW_CARD_NUM = 4), the arrow toggle is on and
		// the grid is anchored top-left at x = -175 instead of being centred.
		bool isToggle = (VIEW_CARD_NUM < this.cardList.Count);
		if (toggleArrowActice != null)
		{
			this.toggleArrowActice.SetBooleanValue(isToggle);
		}

		// 開いてる事を示すトグルを表示させてあげるべきかの判定
		if (isToggle)
		{
			this.grid.pivot = UIWidget.Pivot.TopLeft;
			this.grid.transform.SetLocalX(this.girdOffsetX);
		}

		// 中央に表示
		if (this.grid != null)
		{
			this.grid.repositionNow = true;
		}
	}

	/// <summary>
	/// クリックイベント
	/// </summary>
	/// <param name="assetValue">アセット値</param>
	private void OnClick_Thumbnail(int assetValue)
	{
		if (assetValue == this.selectIndex)
		{
			return;
		}

		var cardData = masterDataManager.Instance.GetCardData(assetValue);
		var card_id = cardData.CardId;

		this.viewCardSummary.CardId = card_id;

		// 光らせる.
		foreach (var item in this.cardList)
		{
			item.SetGlow(item.assetValue == assetValue);
		}

		this.selectIndex = assetValue;
	}
}
