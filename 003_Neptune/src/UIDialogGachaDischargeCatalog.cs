/*
 * Shows the cards a gacha theme can discharge, grouped by the theme's local discharge contexts, in
 * a table view whose filter steps through those groups. Boot looks up the theme's title and
 * contexts. Init then fetches the catalog and pickup data, maps each card to its extend reward id,
 * and groups and orders the cards per context. It flattens the groups into per-row BootCntx
 * entries and adds an all-cards list under key -1. SortIndex chooses which list the table shows;
 * the sort button advances it and rebuilds the table, whose callbacks take rows from a pool and
 * boot them from the matching BootCntx.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

public class UIDialogGachaDischargeCatalog : UIDialog, UITableViewListener
{
	[SerializeField]
	private UITableViewWrapper			TableView;
	[SerializeField]
	private UILabel				labelTitle;
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	
	/// <summary>
	/// Read from masterDataManager on success. If it stays null, no cards are collected and every
	/// group is empty.
	/// </summary>
	uGachaDischargeCatalog			response;

	[SerializeField]
	private UILabel labelCondition;

	Dictionary<int,UIPartsGachaDischargeCatalogList>	dicParts;
	List<BootCntx>		listBootCntx;

	/// <summary>
	/// Maps a context index to its ordered card ids. After Init, key -1 also holds every card in
	/// group order.
	/// </summary>
	Dictionary<int,List<int>> dicDischargeCard;

	/// <summary>
	/// Index into cntxList of the group shown, or -1 for all cards. It is also the key used to read
	/// dicDischargeCard.
	/// </summary>
	int SortIndex = -1;

	public UIGrid buttonGrid;
	public UIButtonTween buttonClose;
	public UIButtonTween buttonSort;
	

	/// <summary>
	/// Builds the grouped card lists and row contexts, then shows the current SortIndex. It reads
	/// themeId and cntxList, which only Boot sets.
	/// </summary>
	protected override IEnumerator Init( )
	{
		TableView.Listener = this;
		Canvas.CanvasIn();

		var list	= new List<APIRequestBase>();
		var req		= new APIRequestGachaDischargeCatalog();
		req.gachaThemeId	= themeId;
		list.Add( req );
		var reqPickup		= new APIRequestDatabaseUnityConst();
		reqPickup.unityKey	= "gachaDischargePickup";
		list.Add( reqPickup );

		// Both requests go out in one access. On success both results are read from
		// masterDataManager rather than from res.
		yield return APIAgent.Instance.Access<uGachaDischargeCatalog>
			(
				list,
				(res) => { response = masterDataManager.Instance.GachaDischargeCatalog;
							pickupData = masterDataManager.Instance.GachaDischargePickup; },
				(e)=>{ string pickDataJson = "{\"onlyOmega72\":{\"extendRewardIds\":[]},\"raidKiller\":{\"extendRewardIds\":[]}}";
						var itemDic	= MiniJSON.Json.Deserialize( pickDataJson ) as Dictionary<string, object>;
						var pickPorp = APIResponseBase.CreateInstanceMethod<APIResponseGachaDischargePickup>( itemDic );
						pickupData = pickPorp; }
			);

		List<int> cardIdList;
		cardIdList = new List<int>();

		// extendRewardのカードIDをキャッシュしておく.
		if( response != null )
		foreach( var extendRewardId in response.extendRewardIds )
		{
			var rewardExt = UISupporter.GetExtendRewardGachaData( extendRewardId );

			if( rewardExt == null )
			{
				LogHelper.LogError( "illigal no rewardId at extend_reward_m : " + extendRewardId );
				continue;
			}

			// カードだったら
			if( rewardExt.AssetCategoryId == masterDataManager.eAssetCategory.CARD )
			{
				cardIdList.Add( rewardExt.AssetValue );
				// カード情報にくっつける
				try
				{
					// Dictionary.Add throws on a card id already present; the empty catch keeps
					// the first extend reward id seen for that card.
					cardInfo.Add( rewardExt.AssetValue, extendRewardId );
				}
				catch
				{
				}
			}
		}

		// ソート済のカード情報を生成
		dicDischargeCard = this.CreateDischargeCardDic( cardIdList );

		LogHelper.Log(" ======================== " + dicDischargeCard.Count);
		// 動かしても意味のないソートボタンを非アクティブにする
		if( dicDischargeCard.Count <= 1 )
		{
			buttonSort.gameObject.SetActive( false );
			buttonGrid.repositionNow = true;
		}
		// レアリティごと→カードの順に詰め込む
		listBootCntx = new List<BootCntx>();
		int idx = 0;

		// Rows are added in the same group order and in-group order as dicDischargeCard.
		// CellForRowAtIndexPath relies on this when it indexes both with the same row index.
		foreach( var pair in dicDischargeCard )
		{
			var lst = pair.Value;
			for(int i = 0; i < lst.Count; ++i)
			{
				var cntx = new BootCntx();
				cntx.cardId = lst[i];
				// Only a group's first row carries the group name as a header, and isLast marks
				// its final row.
				cntx.title = (i == 0) ? cntxList[pair.Key].name : string.Empty;
				cntx.isLast = ( i == lst.Count - 1);
				cntx.SortIndex = pair.Key;
				cntx.isOmega72 = cntx.isRaidKiller = false;
				int extendReward = 0;
				// Cards with no extend reward id in cardInfo keep both pickup flags false.
				if( cardInfo.TryGetValue( cntx.cardId, out extendReward ) )
				{
					if( pickupData.onlyOmega72.SearchExtendRewardId( extendReward ) >= 0 )
						cntx.isOmega72 = true;
					if(  pickupData.raidKiller.SearchExtendRewardId( extendReward ) >= 0 )
						cntx.isRaidKiller = true;
				}

				listBootCntx.Add( cntx );
			}
		}
		// post full card table 
		var lstFullCards = new List<int>();
		foreach( var pair in dicDischargeCard )
		{
			lstFullCards.AddRange( pair.Value );
		}
		// Added after the row loop so the -1 list does not become rows itself. It joins the groups
		// in order and backs the all-cards view (SortIndex -1).
		dicDischargeCard[-1] = lstFullCards;

		// 条件
		yield return RsUtil.StartCoroutineSafe( this, SetupForSortIndex( SortIndex ) );
		yield break;
	}
	/// <summary>
	/// 得る確率の高い（優先的にに当たる）カードのマップにして返す
	/// </summary>
	/// <returns>The discharge card dic.</returns>
	/// <param name="cardIdList">Card identifier list.</param>
	Dictionary<int,List<int>> CreateDischargeCardDic( List<int> cardIdList )
	{
		// Card ids with no master card data are dropped before grouping.
		List<CardData> cardList = new List<CardData>();
		foreach( int cardId in cardIdList )
		{
			var cardData = masterDataManager.Instance.GetCardData( cardId );
			if( cardData == null )
				continue;
			cardList.Add( cardData );
		}
		// Per-group buckets of pickup cards, each mapping a card id to its position in the pickup
		// list. They are cleared at the start of every group.
		Dictionary<int,int>	dicOmega = new Dictionary<int, int>();
		Dictionary<int,int>	dicRaid = new Dictionary<int, int>();
		Dictionary<int,int> dicBoth = new Dictionary<int, int>();

		Dictionary<int,List<int>> resultDic = new Dictionary<int, List<int>>();
		// Builds one result list per context, keyed by its index, so a group with no matching
		// cards still gets an empty list.
		for( int idx = 0; idx < this.cntxList.Count; ++idx )
		{
			var cntx = this.cntxList[idx];
			var listLayer = new List<int>();
			dicOmega.Clear( );	dicRaid.Clear( );	dicBoth.Clear( );
			// レアリティで絞り込み.
			var find = cardList.FindAll( x => (int)x.Rare == cntx.rare );
			// こだわりキラ
			if( find.Count > 0 )
			{
				// The kira and avatar filters only narrow the rarity match; IGNORE leaves it
				// unchanged.
				switch( cntx.kira )
				{
					case GachaLocalDischargeCntx.KIRA.IGNORE: break;
					case GachaLocalDischargeCntx.KIRA.NO_KIRA: find = find.FindAll( x=> !x.KiraFlg ); break;
					case GachaLocalDischargeCntx.KIRA.ONLY_KIRA: find = find.FindAll( x=> x.KiraFlg ); break;
				}
			}
			// こだわりアバター
			if( find.Count > 0 )
			{
				switch( cntx.avatar )
				{
				case GachaLocalDischargeCntx.AVATAR.IGNORE: break;
					case GachaLocalDischargeCntx.AVATAR.NO_AVATAR:
						// A card counts as an avatar when its extend reward id resolves through
						// GetAvatarExtendRewardData. Cards with no extend reward id count as
						// non-avatar.
						find = find.FindAll( x=> {
							int eId = 0;
							if( cardInfo.TryGetValue( x.CardId, out eId ) )
							{
								var extReward = UISupporter.GetAvatarExtendRewardData( eId );
								if( extReward != null )
									return false;
							}
							return true;
						} );
						break;
					case GachaLocalDischargeCntx.AVATAR.ONLY_AVATAR:
						find = find.FindAll( x=> {
							int eId = 0;
							if( cardInfo.TryGetValue( x.CardId, out eId ) )
							{
								var extReward = UISupporter.GetAvatarExtendRewardData( eId );
								if( extReward != null )
									return true;
							}
							return false;
						} );
						break;
				}
			}
			// カードに大して比較できるなにかを付与する
			Dictionary<int, long> dicOrder = new Dictionary<int, long>();
			foreach( var card in find )
			{
				long order = 0;
				int extendReward = 0;
				if( cardInfo.TryGetValue( card.CardId, out extendReward ) )
				{
					int rId = pickupData.onlyOmega72.SearchExtendRewardId( extendReward );
					int rRai = pickupData.raidKiller.SearchExtendRewardId( extendReward );
					// ともに
					if( rId >= 0 && rRai >= 0 )
					{
						// A card in both pickups is bucketed by its omega position only and gets
						// no order value.
						dicBoth[card.CardId] = rId;
						continue;
					}
					// オメガ
					if( rId >= 0 )
					{
						dicOmega[card.CardId] = rId;
						continue;
					}
					// レイド
					if( rRai >= 0 )
					{
						dicRaid[card.CardId] = rRai;
						continue;
					}
				}
				// キラ
				order += (card.KiraFlg ? 1 : 0) * 10000000;
				// 属性
				order += (int)card.Attribute * 1000000;
				// ロール
				order += (int)card.CardTypeId * 100000;
				// 番号
				order += (int)card.CardId;

				// Ordinary cards are ranked by kira, then attribute, then card type, then id,
				// packed into one number. For example, a kira card with attribute 2, type 3 and id
				// 456 gets 10000000 + 2000000 + 300000 + 456 = 12300456.
				dicOrder[card.CardId] = order;
			}

			// 昇順に並び替える
			var sorted = dicOrder.OrderBy( x=> x.Value );
			foreach( var sort in sorted )
			{
				listLayer.Add( sort.Key );
			}
			// Each Insert(0) puts a card ahead of all earlier ones, so the list ends up as
			// both-pickup cards, then omega, then raid, then ordinary cards. Inside a bucket,
			// later pickup positions come first: raid positions 0 and 3 put the position-3 card
			// first.
			var sortOmega = dicRaid.OrderBy(x=>x.Value);
			foreach( var sort in sortOmega )
			{
				listLayer.Insert( 0, sort.Key );
			}
			sortOmega = dicOmega.OrderBy( x=> x.Value );
			foreach( var sort in sortOmega )
			{
				listLayer.Insert( 0, sort.Key );
			}
			sortOmega = dicBoth.OrderBy( x=>x.Value );
			foreach( var sort in sortOmega )
			{
				listLayer.Insert( 0, sort.Key );
			}
			resultDic[idx] = listLayer;
		}

		return resultDic;
	}
	/// <summary>
	/// Puts a kira card before the other card. It returns -1 whenever x is kira, even if y is kira
	/// too.
	/// </summary>
	public int CompareKira( CardData x, CardData y )
	{
		// キラ
		if( x.KiraFlg )
			return -1;
		else if( y.KiraFlg )
			return 1;
		return 0;
	}
	protected override void	OnShown( )
	{
		base.OnShown();
		
		RsUtil.StartCoroutineSafe( this, this.Canvas.FadeIn( false ) );
	}

	/// <summary>
	/// Sets the title and contexts that Init needs; themeId is the value Init sends in the catalog
	/// request.
	/// </summary>
	public void Boot( int themeId, int typeId )
	{
		SetView(themeId, typeId);
		this.themeId = themeId;
	}

	private void	SetView( int themeId, int typeId = 0 )
	{
		// Takes the first master row matching both the theme and the type.
		var DATA = masterDataManager.Instance.MasterGachaLocalDischargeList.Find( x => x.GachaThemeId == themeId && x.GachaTypeId == typeId );
		if( DATA == null )
		{
			LogHelper.LogError( "illigal theme id, no exist @ gacha_local_discharge_m : " + themeId );
		}
		labelTitle.text = DATA.GachaTitle;
		cntxList = DATA.GetCntxList();
	}

	List<GachaLocalDischargeCntx> cntxList;
	void	OnClick_SortButton()
	{
		SortIndex++;
		// Cycles -1, 0, …, Count-1, then back to -1. With three contexts: -1→0→1→2→-1.
		if( SortIndex >= cntxList.Count )	SortIndex = -1;

		RsUtil.StartCoroutineSafe( this, SetupForSortIndex( SortIndex ) );
	}

	IEnumerator SetupForSortIndex( int index )
	{
		yield return TableView.Rebuild( 0, true );

		// The label shows 全部 for -1 and the group name for any other index.
		if( index == -1 )
		{
			this.labelCondition.text = "全部";
			yield break;
		}

		this.labelCondition.text = cntxList[ index ].name;
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe( this, FadeOut() );
	}

	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();

		yield return null;
	}
	
	public int	NumberOfCell()
	{
		// Returns 0 until Init has built the dictionary, and afterwards the length of the list for
		// the current SortIndex.
		if( dicDischargeCard == null )	return 0;
		return dicDischargeCard[SortIndex].Count;
	}
	
	public GameObject	CellForRowAtIndexPath( int index )
	{
		if( dicDischargeCard == null )	return null;
		if( dicDischargeCard[SortIndex].Count <= index )	return null;

		if( listBootCntx == null )	return null;
		
		var cardId = dicDischargeCard[SortIndex][index];
		// The matching rows are in the same order as dicDischargeCard[SortIndex], so find[index]
		// is the context for this row.
		var find = listBootCntx.FindAll( x => 
		                               {
											if( SortIndex == -1 || x.SortIndex == SortIndex )
												return true;
											return false;
		                               });
		var cntx = find[index];

		UIPartsGachaDischargeCatalogList		ui;
		// プールがあれば
		if( TableView.HasPooledObj() )
		{
			var obj = TableView.GetPooledObj();
			obj.SetActive(true);
			ui = obj.GetComponent<UIPartsGachaDischargeCatalogList>();
		}
		else
		{
			ui = RsGUIManager.CreateUI<UIPartsGachaDischargeCatalogList>( "UIPartsGachaDischargeCatalogList", null );
		}
		
		ui.name = "UIPartsGachaDischargeCatalogList" + index;

		ui.Boot( cntx.cardId, cntx.title, cntx.isLast, cntx.isOmega72, cntx.isRaidKiller );

		return ui.gameObject;
	}

	public void		CellRemove( int index, GameObject obj )
	{
		TableView.AddObjToPool( obj );
	}
	private APIResponseGachaDischargePickup pickupData;
	private int	themeId;
	/// <summary>
	/// Maps a card id to its extend reward id, filled in Init. It is read when bucketing pickups,
	/// applying the avatar filter and flagging rows.
	/// </summary>
	private Dictionary<int,int> cardInfo = new Dictionary<int, int>();
	/// <summary>
	/// Per-row data passed to the row's Boot. SortIndex here is the row's group index.
	/// </summary>
	struct BootCntx
	{
		public int cardId;
		public string title;
		public bool isLast;
		public int SortIndex;
		public bool isOmega72;
		public bool isRaidKiller;
	}
}
