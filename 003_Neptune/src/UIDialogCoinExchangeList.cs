/*
 * Shows the exchange catalogue for one coin type. Init and co_RefreshView each call
 * AccessExchangeList, then SetView, then poll m_Inited until CreateExchangeList has turned the
 * shop-list response into rows. Only after that are the canvases animated in, with canvas2 given
 * up to five of the new rows. SetView derives a toggle index from needType, and that index chooses
 * which scroll panel and table the rows go into. For platinum coins a next-change request is added
 * to the batch, and OnUpdate then redraws a countdown every frame. The back button is ignored
 * while m_Inited is false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ギルコイン交換リスト
/// </summary>
public class UIDialogCoinExchangeList : UIDialog
{
	/// <summary>
	/// Values of toggleMedalType.indexValue; SetView writes 0 and 1 as literals and BLACK through
	/// this enum.
	/// </summary>
	public enum MEDAL_TYPE_INDEX : int
	{
		GOLD = 0,
		PLATINA = 1,
		BLACK = 2,
	}

	/// <summary>
	/// canvas only plays its own CanvasIn and FadeIn, while canvas2 is given the row widgets from
	/// m_targetList to animate.
	/// </summary>
	[SerializeField] private UICanvasWidgetBase canvas;
	[SerializeField] private UICanvasWidgetBase canvas2;

	[SerializeField] private UILabel labelOwnedCoinNum; // ゴールドコイン所有枚数
	/// <summary>
	/// Receives the same ownedCoin value as labelOwnedCoinNum, whatever the coin type.
	/// </summary>
	[SerializeField] private UILabel labelPlatinumCoinNum; //プラチナコイン所有枚数
	[SerializeField] private UITexture BannerTexture;
	[SerializeField] private GameObject dummyData;

	[SerializeField] private UIAutoTable[] autoTableListParentArray; // 交換内容
	/// <summary>
	/// Picked from autoTableListParentArray by SetView; if the index is out of range, the previous
	/// value is kept.
	/// </summary>
	private UIAutoTable autoTableListParent;

	[SerializeField] private UIPanel[] panelScrollArray; // scroll
	private UIPanel panelScroll;

	[SerializeField] private UICompositeToggle toggleMedalType; // メダルタイプのスワイプ切り替え
	private bool is_cancel;
	private List<UIPartsExchangeItem> partslist = new List<UIPartsExchangeItem>();
	[SerializeField] private UILabel netChangeItemExplain;
	[SerializeField] private UILabel nextChangeItem;

	private bool m_Inited;
	private int ownedCoin;

	private int selectCategoryId = 3; // 交換品表示用
	/// <summary>
	/// Absolute time of the next platinum change, set when the list response arrives.
	/// </summary>
	private DateTime next_item_time;

	public UIPartsExchangeItem.ExchangeNeedType needType;

	/// <summary>
	/// Gates UpdateLimitTime; it is cleared when a platinum request is sent and set when that
	/// request succeeds.
	/// </summary>
	private bool is_api_access_end;
	private int m_Index;
	/// <summary>
	/// Holds the first five rows built, at most, which canvas2 animates.
	/// </summary>
	private List<UIWidget> m_targetList = new List<UIWidget>();

	protected override IEnumerator Init()
	{
		yield return null;
		m_Inited = false;

		// The request goes out before SetView, so the table cleared inside AccessExchangeList is
		// the one the previous SetView chose; on the first run it is still null and nothing is
		// cleared.
		AccessExchangeList();
		SetView();

		// If the list request fails, m_Inited never turns true and
		// this loop keeps waiting; the back button stays blocked.
		while (!m_Inited)
		{
			yield return null;
		}

		canvas.CanvasIn();

		// Added only after m_Inited, so the list already holds the new rows.
		canvas2.AddTargetList(0, m_targetList);
		canvas2.CanvasIn();

		yield return null;
	}

	protected override void OnShown()
	{
		RsUtil.StartCoroutineSafe(this, this.co_ShownCanvasAnim());
	}

	private System.Collections.IEnumerator co_ShownCanvasAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
	}

	private void UpdateList()
	{
		this.OnReload();
	}

	protected override void OnReload()
	{
		// The back button is blocked from here on; if the user-status call fails, no refresh runs
		// and m_Inited stays false.
		m_Inited = false;
		APIAgent.Instance.AccessUserStatusOnly(
		user =>
		{
			RsUtil.StartCoroutineSafe(this, this.co_RefreshView());
		},
		err =>
		{
			return;
		});

		base.OnReload();
	}
	private System.Collections.IEnumerator co_RefreshView()
	{
		m_Inited = false;

		AccessExchangeList();
		SetView();

		while (!m_Inited)
		{
			yield return null;
		}

		// The old targets belong to rows that AccessExchangeList just destroyed, so they are
		// dropped before the new ones are added.
		this.canvas2.ClearTargetList(0, true);
		this.canvas2.AddTargetList(0, m_targetList);
		this.canvas2.CanvasIn();
		RsUtil.StartCoroutineSafe(this, this.canvas2.FadeIn());
	}

	void SetView()
	{
		uUserItemListData item = null;
		switch (this.needType)
		{
			case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
				item = masterDataManager.Instance.GetUserItem(67);
				RsSingleton<RsAssetManager>.Instance.LoadMedalParkBannerAsync("Gold", x =>
				{
					SetBanner(x);
				});
				this.toggleMedalType.indexValue = 0;
				break;
			case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
				item = masterDataManager.Instance.GetUserItem(69);
				RsSingleton<RsAssetManager>.Instance.LoadMedalParkBannerAsync("Platinum", x =>
				{
					SetBanner(x);
				});
				this.toggleMedalType.indexValue = 1;
				break;
			case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
				item = masterDataManager.Instance.GetUserItem(72);
				RsSingleton<RsAssetManager>.Instance.LoadMedalParkBannerAsync("Black", x =>
				{
					SetBanner(x);
				});
				this.toggleMedalType.indexValue = (int)MEDAL_TYPE_INDEX.BLACK;
				break;
		}

		// The guard keeps a shorter array from throwing; the previous panel or table is kept in
		// that case.
		if (this.panelScrollArray.Length > this.toggleMedalType.indexValue)
		{
			this.panelScroll = this.panelScrollArray[this.toggleMedalType.indexValue];
		}
		if (this.autoTableListParentArray.Length > this.toggleMedalType.indexValue)
		{
			this.autoTableListParent = this.autoTableListParentArray[this.toggleMedalType.indexValue];
		}

		this.ownedCoin = item == null ? 0 : item.itemLife;
		if (item != null)
		{
			// The format adds group separators, so 12345 becomes "12,345".
			labelOwnedCoinNum.text = string.Format("{0:#,0}", ownedCoin);
		}
		else
		{
			labelOwnedCoinNum.text = "0";
		}


		if (item != null)
		{
			labelPlatinumCoinNum.text = string.Format("{0:#,0}", ownedCoin);
		}
		else
		{
			labelPlatinumCoinNum.text = "0";
		}
	}

	void SetBanner(Texture2D texture)
	{
		// The banner arrives asynchronously, so a null texture or a missing widget is ignored.
		if (texture != null && BannerTexture != null)
		{
			BannerTexture.mainTexture = texture;
		}
	}

	public void AccessExchangeList()
	{
		List<object> exchangeIdList = new List<object>();

		// Shop ids are 7 for gold, 4 for platinum and 5 for black; any other needType leaves the
		// list empty.
		switch (this.needType)
		{
			case UIPartsExchangeItem.ExchangeNeedType.GOLD_COIN:
				exchangeIdList.Add(7);
				break;
			case UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN:
				exchangeIdList.Add(4);
				break;
			case UIPartsExchangeItem.ExchangeNeedType.BLACK_COIN:
				exchangeIdList.Add(5);
				break;
		}

		if (this.autoTableListParent != null)
		{
			// 交換一覧破棄
			foreach (Transform tr in this.autoTableListParent.GetChildList())
			{
				// Unity's Destroy takes effect later, so the row is moved out of the table first,
				// which keeps a same-frame Reposition from counting it.
				tr.parent = base.gameObject.transform;
				Destroy(tr.gameObject);
			}
		}

		// 店一覧取得
		List<APIRequestBase> listRequest = new List<APIRequestBase>();

		// 交換表示対象のみ取得
		APIRequestShopList reqShopList = new APIRequestShopList();
		reqShopList.shopType = 2;			// 交換
		reqShopList.shopIdList = exchangeIdList;	// メダル交換

		listRequest.Add(reqShopList);

		// プラチナの場合は、プラチナ次回入替時刻を取得
		if (this.needType == UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN)
		{
			// Stops the countdown until the new next-change data has arrived.
			is_api_access_end = false;
			APIRequestShopNextChangeItem reqShopNextChangeItem = new APIRequestShopNextChangeItem();

			// プラチナガチャ確認（所持メダル、次回交換、次回の日時)
			reqShopNextChangeItem.shopId = 4;
			listRequest.Add(reqShopNextChangeItem);
		}

		APIAgent.Instance.Access<uShopList>(
			listRequest,
			res =>
			{
				if (this.needType == UIPartsExchangeItem.ExchangeNeedType.PLUTINAM_COIN)
				{
					is_api_access_end = true;
					// lastTime is a count of seconds, so "3600" puts the next change one hour
					// after the response.
					next_item_time = System.DateTime.Now.AddSeconds(int.Parse(masterDataManager.Instance.NextChangeItem.lastTime));
				}


				//API結果は共通データに格納されるので結果を受け取らず処理実施
				CreateExchangeList();
				return;
			},
			err =>
			{
				// m_Inited is false during both the first build and a refresh, so a failure in
				// either case calls InitFailed.
				if (!m_Inited)
				{
					base.InitFailed();
				}
				return;
			}
		);
	}

	/// <summary>
	/// Builds rows from the shared shop data that the response filled in, and marks the view as
	/// built.
	/// </summary>
	void CreateExchangeList()
	{
		// 表示上限数
		int displayCount = 5;

		// APIから取得したデータを取得
		uShopListData exchangeData = masterDataManager.Instance.GetShopListDataExchange();

		//	一覧数0で帰ってくる場合は、このまま処理終了
		LogHelper.Log("ListCount = " + exchangeData.productList.Count);

		// An empty list still marks the view as built, so a caller waiting on m_Inited continues.
		if (exchangeData.productList.Count == 0) { this.m_targetList.Clear(); this.m_Inited = true; return; }

		// Counts only the rows that pass the filters, so the first five shown become the canvas2
		// targets.
		int absolutePositionPartsCount = 0;
		this.m_targetList.Clear();

		// 交換品リスト生成
		for (int i = 0; i < exchangeData.productList.Count; ++i)
		{
			int index = i;

			//	交換品リストからアテムのカテゴリと数量を取得（とれていない場合はスキップ
			if (exchangeData.productList[index].acquireList.Count <= 0) { continue; }
			masterDataManager.eAssetCategory category = (masterDataManager.eAssetCategory)exchangeData.productList[index].acquireList[0].assetCategoryId;

			//	リストリセットフラグをチェックし、表示回数をこえている場合はスキップ
			if ((exchangeData.productList[index].resetStatus == 0) &&
				(exchangeData.productList[index].exchangeCnt == exchangeData.productList[index].exchangeLimit))
			{
				continue;
			}

			// 交換リストへの表示
			UIPartsExchangeItem partsExchange = RsGUIManager.CreateUI<UIPartsExchangeItem>("UIPartsExchangeItem", this.autoTableListParent.gameObject);

			partsExchange.Product = exchangeData.productList[index];
			// Products that give more than one item are flagged as a set.
			partsExchange.IsSet = exchangeData.productList[index].acquireList.Count > 1;
			partsExchange.NeedType = this.needType;
			partsExchange.SetView();
			this.partslist.Add(partsExchange);

			if (absolutePositionPartsCount < displayCount)
			{
				this.m_targetList.Add(partsExchange.GetComponent<UIWidget>());
			}
			absolutePositionPartsCount++;
		}

		// 初回のみ末尾に余白用ウィジェットを追加
		if (!this.m_Inited)
		{
			// The spacer sits after the rows: 600 wide, and 140 high for index 0 or 190 otherwise.
			// Because m_Inited is false on every refresh, it is added again each time, after the
			// old one was destroyed with the other children.
			UIWidget homeach = NGUITools.AddWidget<UIWidget>(this.autoTableListParent.gameObject);
			homeach.width = 600;
			if (toggleMedalType.indexValue == 0) homeach.height = 140;
			else homeach.height = 190;
			this.autoTableListParent.Reposition();

			// 初期化完了
			this.m_Inited = true;
		}
	}

	protected override void OnUpdate()
	{
		// NEXT表示更新
		UpdateLimitTime();
	}

	// ネクスト表示計算
	void UpdateLimitTime()
	{
		// Only platinum responses set this flag, so other coin types never update these labels.
		if (is_api_access_end)
		{
			//次回交換時刻
			DateTime next = DateTime.Parse(masterDataManager.Instance.NextChangeItem.next);

			//再抽選可能時刻までの秒数
			int lastTime = int.Parse(masterDataManager.Instance.NextChangeItem.lastTime);
			//再抽選可能一定領域
			if (lastTime == 0)
			{
				// When lastTime is 0, the absolute next time is shown instead of a countdown.
				nextChangeItem.text = UISupporter.GetDateStringFull(next);        // NEXT時刻
			}
			//再抽選可能時刻まで
			else
			{
				netChangeItemExplain.text = masterDataManager.Instance.MessageForKey("PLATINUM_COIN_NEXT_CHANGE");
				// Days are folded into hours, so 1 day 2:03:04 shows as "26:03:04"; each part is
				// clamped at 0, so a passed time shows "00:00:00".
				System.TimeSpan limitTime = this.next_item_time - System.DateTime.Now;
				int toHours = Mathf.Max(0, limitTime.Hours + limitTime.Days * 24);
				int toMin = Mathf.Max(0, limitTime.Minutes);
				int toSec = Mathf.Max(0, limitTime.Seconds);
				nextChangeItem.text = string.Format("{0:D2}:{1:D2}:{2:D2}", toHours, toMin, toSec);
			}
		}
	}

	public override void OnClick_BackButton()
	{
		//初期表示が終わるまで画面を閉じられないようにする対応
		if (!this.m_Inited)
		{
			return;
		}
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Opens the fixed help page in a web-view dialog with an OK command.
	/// </summary>
	private void OnClick_HelpButton()
	{
		UIDialogWebView.ShowDialog(
					"ヘルプ", "help/HelpView/?helpId=10&isWebViewLaunch=1&id=section01",
					UIDialog.CommandType.OK, null, UIDialogWebView.ePartsType.BGBLUEBTNCLOSE);
	}
}
