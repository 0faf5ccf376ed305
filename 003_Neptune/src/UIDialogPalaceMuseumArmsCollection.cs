/*
 * Shows a weapon collection list built from master card data, narrowed to attack or defense cards,
 * with one entry per card series and an owned/total counter. Init and tab changes both go through
 * RestructCardList, which rebuilds cardMuseumList, then CompleteNum fills m_IsHaveItem and the
 * label, then a coroutine spawns the list parts. The coroutine reads m_IsHaveItem with the same
 * index as cardMuseumList, so CompleteNum must run after CreateCardList and before the coroutine
 * starts. Only consecutive cards with the same CardSeriesId are merged into one series.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// ダイアログ：宮殿　博物館　武器図鑑
/// </summary>
public class UIDialogPalaceMuseumArmsCollection : MonoBehaviour {
	#region UI変数
	[SerializeField] private UILabel labelArmsNum;
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView scroll;
	[SerializeField] private UIToggleGroup tabToggle;

	/// <summary>
	/// One flag per entry of cardMuseumList; it can be true only at the first card of a series.
	/// </summary>
	private bool[] m_IsHaveItem;
	#endregion

	private List<CardData> cardMuseumList = new List<CardData>();

	/// <summary>
	/// 初期化
	/// </summary>
	public void Init()
	{
		RestructCardList();
	}

	/// <summary>
	/// カードリスト取得
	/// </summary>
	/// <param name="offset"></param>
	/// <param name="limit"></param>
	/// <returns></returns>
	public List<CardData> GetCardList(int offset, int limit)
	{
		// An offset past the end gives null, not an empty list.
		if (offset >= cardMuseumList.Count) return null;
		// The limit is cut to what remains. Example: 30 cards, offset 20, limit 20 gives limit 10
		// and returns cards 20 to 29.
		if (offset + limit >= cardMuseumList.Count)
			limit = cardMuseumList.Count - offset;
		CardData[] page = new CardData[limit];
		cardMuseumList.CopyTo(offset, page, 0, limit);

		return new List<CardData>(page);
	}

	/// <summary>
	/// カードリストデータ作成
	/// </summary>
	public void CreateCardList ()
	{
		// カードのマスターデータ取得
		List<CardData> list = masterDataManager.Instance.MasterCardList;
		// 攻撃か防御かで絞る
		CardData.eCardKind category = masterDataManager.Instance.CurrentCardInventoryKind;

		// トグルグループの選択状態を合わせておく
		if(category == CardData.eCardKind.ATTACK)
		{
			// The tab is set to index 0 for ATTACK and to index 1 for any other kind.
			tabToggle.indexValue = 0;
		}
		else
		{
			tabToggle.indexValue = 1;
		}

		// 武器の分類をもとにカードのマスターデータを絞る
		if(category == CardData.eCardKind.ATTACK)
		{
			list = list.FindAll(x => x.CardKindId == CardData.eCardKind.ATTACK);
		}
		else
		{
			// Any kind other than ATTACK is narrowed to DEFENSE cards.
			list = list.FindAll(x => x.CardKindId == CardData.eCardKind.DEFENSE);
		}

		cardMuseumList = list;
	}

	/// <summary>
	/// サーバーのカードリストの情報を元にカード名・画像名を作成してUIの生成を行う
	/// </summary>
	public void RestructCardList ()
	{
		CreateCardList();
		CompleteNum();
		// Stopping the named coroutine first keeps an unfinished earlier build from adding parts
		// to the grid alongside the new one.
		StopCoroutine("MakePartsCardListCoroutine");
		RsUtil.StartCoroutineSafe(this, "MakePartsCardListCoroutine", null);
	}

	/// <summary>
	/// タブ切り替え
	/// </summary>
	/// <param name="category"></param>
	private void OnCategoryChange (int category)
	{
		// The tab index is shifted by one to get the card kind; CreateCardList maps the kind back
		// to a tab index.
		masterDataManager.Instance.CurrentCardInventoryKind = (CardData.eCardKind)(category + 1);
		RestructCardList();
	}

	/// <summary>
	/// 武器のコンプリート数取得
	/// </summary>
	private void CompleteNum()
	{
		int haveCnt = 0;
		// 現在のシリーズ.
		int seriesId = -1;
		int seriesCount = 0;

		m_IsHaveItem = new bool[cardMuseumList.Count];
		for(int i = 0; i < cardMuseumList.Count; i++)
		{
			m_IsHaveItem[i] = false;
			// 同一シリーズはスキップ.
			if(seriesId != cardMuseumList[i].CardSeriesId)
			{
				// シリーズ更新.
				seriesId = cardMuseumList[i].CardSeriesId;
				// Ownership is checked only on the first card of each series. Example: series
				// cards 10 and 11, user owns only 11, so the series is not counted.
				if(masterDataManager.Instance.CardMuseumList.userCollectionList.Find(x => x.cardId == cardMuseumList[i].CardId) != null)
				{
					haveCnt++;
					m_IsHaveItem[i] = true;
				}
				seriesCount++;
			}
		}
		// Shows owned series over all series, e.g. "3/12".
		labelArmsNum.text = "コンプリート数\n" + haveCnt.ToString() + "/" + seriesCount.ToString();
	}

	/// <summary>
	/// カードパーツの生成
	/// </summary>
	/// <returns></returns>
	private IEnumerator MakePartsCardListCoroutine()
	{
		// 現在のパーツを削除.
		ClearPartsList();
		bool isResetPosition = false;

		// 現在のシリーズ.
		int seriesId = -1;

		for(int i = 0; i < cardMuseumList.Count; i++)
		{
			// 同一シリーズはスキップ.
			if(seriesId != cardMuseumList[i].CardSeriesId)
			{
				// シリーズ更新.
				seriesId = cardMuseumList[i].CardSeriesId;
				UIPartsPalaceMuseumArm item = RsGUIManager.CreateUI<UIPartsPalaceMuseumArm>("Palace/UIPartsPalaceMuseumArm", grid.gameObject, true);
				item.CardId = cardMuseumList[i].CardId;
				item.SeriesId = cardMuseumList[i].CardSeriesId;
				item.IsHave = m_IsHaveItem[i];
			}

			// The batch counter runs over all cards, skipped ones included: at i = 24, 49 and so
			// on the grid is laid out and one frame passes. The scroll position is reset only
			// after the first batch.
			if((i % 25) == 24)
			{
				grid.Reposition();
				if(isResetPosition == false)
				{
					scroll.ResetPosition();
					isResetPosition = true;
				}

				yield return new WaitForEndOfFrame();
			}
		}
		grid.Reposition();
	}

	/// <summary>
	/// 現在のリストを削除
	/// </summary>
	private void ClearPartsList()
	{
		foreach(Transform child in grid.GetChildList())
		{
			// Destroy takes effect later in the frame, so the child is moved out of the grid first
			// and the next Reposition no longer sees it.
			child.parent = gameObject.transform;
			GameObject.Destroy(child.gameObject);
		}
	}
}
