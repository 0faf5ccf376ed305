/*
 * Defines the response types that API results are read into, most of them plain field holders.
 * Several override PostProc(activityId) and publish the instance itself on a
 * masterDataManager.Instance property, so later screens read these objects from the shared
 * singleton rather than from the call site. uRewardList.PostProc also applies rewards locally,
 * branching on the activity id: it adds money and friend points, then subtracts used items,
 * removes used cards and re-sorts, or raises the card limit and deducts crystals. uAssetData folds
 * reward entries into currency totals and card and item lists. uSocialMessageItem rewrites its
 * type code after loading, and uSpecialCardInfo answers ownership questions, falling back to the
 * card evolution chain.
 */
using UnityEngine;

/// <summary>
/// レアレイドボス情報取得 の通信
/// baseの通信基点制限によりこのような追加を行っている
/// </summary>
public class uRareRaidbossProgressData : APIResponseBase
{
	/// <summary>
	/// Progress counters for one user and one rare raid boss event; every field starts at 0 and the
	/// class has no logic or PostProc of its own.
	/// </summary>
	public int userRareRaidbossProgressId	= 0;	// ユーザのレアレイドボスの進行情報ID
	public int rareRaidbossEventId			= 0;	// レアレイドのイベントID
	public int userId						= 0;	// ユーザーID
	public int raidbossId					= 0;	// レイドボスID
	public int winCount						= 0;	// 勝利数
	public int helpWinCount					= 0;	// ヘルプ時の勝利数
	public int totalWinCount				= 0;	// 勝利回数の合計
}

/// <summary>
/// レアレイドボス情報取得 の通信
/// baseの通信基点制限によりこのような追加を行っている
/// </summary>
public class uRareRaidbossData : APIResponseBase
{
	/// <summary>
	/// Ranking and damage summary fields only; like the class above, nothing here is published to
	/// masterDataManager.
	/// </summary>
	public int raidPointTotal		= 0;	// レイドポイント撃破数
	public int raidPointRanking		= 0;	// レイドポイントランキング
	public int maxFirstDamage		= 0;	// 最大レイドポイント
	public int firstDamageRanking	= 0;	// レイドポイントのランキング
	public int teamFirstDamageRanking	= 0;	// レイドポイントでのチーム順位
	public int teamMaxFirstDamage	= 0;	// レイドポイントでのチーム中の最高撃破レイドボス
}

/// <summary>
/// 年齢登録API
/// </summary>
public class uRegisterAge : APIResponseBase
{
	/// <summary>
	/// Auto-property rather than a field; the age registration result is kept as a string.
	/// </summary>
	public string result
	{
		get;
		set;
	}

	/// <summary>
	/// dataは必ずcloneして参照しておかないと通信後に上書きされてしまう
	/// </summary>
	public override void PostProc(string activityId)
	{
		// The activityId argument is ignored, and the reference to this instance is stored
		// directly, with no copy made in this method.
		masterDataManager.Instance.RegisterAge = this;
	}
}

/// <summary>
/// 報酬リスト
/// </summary>
public class uRewardList : APIResponseBase
{
	/// <summary>
	/// Auto-property with no initializer, so it stays null until something assigns it; Add and the
	/// PostProc loops both need it non-null.
	/// </summary>
	public System.Collections.Generic.List<uRewardListData> rewardList
	{
		get;
		set;
	}
	/// <summary>
	/// Up-casts the derived reward entry to uRewardListData before appending, so subclasses of
	/// uRewardListData can share one list; calling this while rewardList is null throws.
	/// </summary>
	public void Add<T> (T _rewardData) where T : uRewardListData { rewardList.Add((uRewardListData)(_rewardData)); }	// 追加
	/// <summary>
	/// 報酬情報を返す
	/// </summary>
	/// <param name="_rewardList">The reward list.</param>
	/// <typeparam name="T">The reward data type.</typeparam>
	public static uAssetData GetAssetData<T> (System.Collections.Generic.List<T> _rewardList) where T : uRewardListData
	{
		// Builds a fresh uAssetData on every call and lets uAssetData.Add sort each entry by
		// category; for example, two MONEY entries of 100 and 50 give money = 150 and no card or
		// item rows.
		uAssetData assetData = new uAssetData();

		assetData.Add<T>(_rewardList);

		return assetData;
	}
	/// <summary>
	/// Instance shortcut that feeds this object's own rewardList into the static overload, with T
	/// fixed to the base entry type.
	/// </summary>
	public uAssetData GetAssetData () { return GetAssetData<uRewardListData>(rewardList); }

	/// <summary>
	/// dataは必ずcloneして参照しておかないと通信後に上書きされてしまう
	/// </summary>
	public override void PostProc(string activityId)
	{
		// The instance is published first; each branch below then reads the list back through
		// masterDataManager.Instance.RewardList rather than through this, so that assignment must
		// stay ahead of the branches.
		masterDataManager.Instance.RewardList = this;

		// Item divide branch: currency rewards are credited to the player, and then the quantities
		// recorded in masterDataManager.Parameter.m_nUseItemList are taken off the matching owned
		// items.
		if (activityId == APIRequestItemDivide.ActivityId) {
			uRewardList rewardList = masterDataManager.Instance.RewardList;

			// 報酬の処理
			foreach (uRewardListData data in rewardList.rewardList) {
				// Only MONEY and FRIEND_POINT change local state here; CARD and ITEM entries fall
				// through with no effect, and any other category matches no case and is skipped.
				switch (data.AssetCategoryId) {
				case masterDataManager.eAssetCategory.CARD:
					break;
				case masterDataManager.eAssetCategory.MONEY:
					// AssetNum is added as is, so a negative AssetNum lowers gamemoney.
					masterDataManager.Instance.UserStatus.playerInfo.gamemoney	+= data.AssetNum;
					break;
				case masterDataManager.eAssetCategory.ITEM:
					break;
				case masterDataManager.eAssetCategory.FRIEND_POINT:
					masterDataManager.Instance.UserStatus.playerInfo.friendPoint += data.AssetNum;
					break;
				}
			}

			// 使用したアイテムの減算
			System.Collections.Generic.List<object> itemList = masterDataManager.Parameter.m_nUseItemList;
			// When no used-item list was recorded, the rewards are still applied and only the
			// subtraction is skipped.
			if (null != itemList) {
				for (int i = 0; i < itemList.Count; ++i) {
					// Each entry is expected to be a string-keyed dictionary holding itemId and
					// itemNum; both values go through Convert.ToInt32, so numeric values of other
					// types or numeric strings are accepted.
					System.Collections.Generic.Dictionary<string, object> item = itemList[i] as System.Collections.Generic.Dictionary<string, object>;

					// The first owned item whose itemId matches loses itemNum from itemLife; for
					// example, itemNum 3 against itemLife 10 leaves 7. If no owned item matches,
					// Find returns null and the subtraction throws, so every used id must already
					// be present in userItemList.
					masterDataManager.Instance.UserItemList.userItemList.Find(
						delegate (uUserItemListData x) {
							return x.itemId == System.Convert.ToInt32(item["itemId"]);
						}
					).itemLife -= System.Convert.ToInt32(item["itemNum"]);
				}
			}
		} else if (activityId == APIRequestCardDivide.ActivityId) {
			// Card divide branch: currency is credited exactly as in the item branch, then the
			// consumed cards are removed, both card lists are re-sorted, and the master data is
			// notified.
			uRewardList rewardList = masterDataManager.Instance.RewardList;

			// 報酬の処理
			foreach (uRewardListData data in rewardList.rewardList) {
				switch (data.AssetCategoryId) {
				case masterDataManager.eAssetCategory.CARD:
					break;
				case masterDataManager.eAssetCategory.MONEY:
					masterDataManager.Instance.UserStatus.playerInfo.gamemoney	+= data.AssetNum;
					break;
				case masterDataManager.eAssetCategory.ITEM:
					break;
				case masterDataManager.eAssetCategory.FRIEND_POINT:
					masterDataManager.Instance.UserStatus.playerInfo.friendPoint += data.AssetNum;
					break;
				}
			}

			// 使用したカードの削除
			System.Collections.Generic.List<object> useCards = masterDataManager.Parameter.m_nUseCardIds;
			// Collects the used card ids as ints; a null parameter list leaves it empty, and
			// RemoveAll then removes nothing.
			System.Collections.Generic.List<int> useCardIds = new System.Collections.Generic.List<int>();
			if (null != useCards) {
				foreach (object item in useCards) {
					useCardIds.Add(System.Convert.ToInt32(item));
				}
			}
			// List<int>.Find returns 0 when nothing matches, so a card is removed only when its
			// userCardId is found and is positive. With useCardIds [12, 30], card 30 gives 0 < 30
			// and is removed, while card 5 gives 0 and is kept; a userCardId of 0 or below is
			// never removed.
			masterDataManager.Instance.UserCardList.userCardList.RemoveAll(
				delegate (uUserCard x) {
					return 0 < useCardIds.Find(
						delegate(int y) {
							return x.userCardId == y;
						}
					);
				}
			);

			// ソートとフィルター
			masterDataManager.SetUserCardListSort(CardData.eCardKind.ATTACK,  masterDataManager.attackCardSortEquipFlg,  masterDataManager.attackCardSortBitDisplay,  masterDataManager.attackCardSortTargetSort,  masterDataManager.attackCardSortOrderBy);
			masterDataManager.SetUserCardListSort(CardData.eCardKind.DEFENSE, masterDataManager.defenseCardSortEquipFlg, masterDataManager.defenseCardSortBitDisplay, masterDataManager.defenseCardSortTargetSort, masterDataManager.defenseCardSortOrderBy);

			// マスターデータに変更を通知
			masterDataManager.Instance.SetAssetData();
		} else if (activityId == APIRequestShopExchange.ActivityId) {
			// Shop exchange branch: the only reward category handled here is CARD_LIMIT, and it is
			// applied only when the list exists and has at least one entry.
			uRewardList rewardList = masterDataManager.Instance.RewardList;
			// データがある場合は報酬内容から差し替える
			if (null != rewardList && null != rewardList.rewardList && rewardList.rewardList.Count > 0) {
				// 報酬の処理
				foreach (uRewardListData data in rewardList.rewardList) {
					switch (data.AssetCategoryId) {
					case masterDataManager.eAssetCategory.CARD_LIMIT:	// カード所持上限
						// Raises the card holding limit by AssetNum; for example, a limit of 100
						// with AssetNum 10 becomes 110.
						masterDataManager.Instance.UserStatus.playerInfo.cardMaxCount += data.AssetNum;
						// ショップ交換失敗の場合もあるため、必要クリスタル数を見る
						if (null != masterDataManager.shopWork && masterDataManager.shopWork.ProductList != null && masterDataManager.shopWork.ProductList.needList != null) {
							// Sums assetNum over every need entry, whatever its category; for
							// example, entries of 50 and 30 remove 80 crystals. The sum is
							// computed and subtracted once for each CARD_LIMIT reward entry.
							int needCrystal = 0;
							foreach (uShopListAssetData needData in masterDataManager.shopWork.ProductList.needList) {
								needCrystal += needData.assetNum;
							}
							masterDataManager.Instance.UserStatus.playerInfo.crystal -= needCrystal;
						}
						break;
					}
				}
			}
		}
	}
}

/// <summary>
/// 報酬リスト用データ
/// </summary>
[System.Serializable]
public class uRewardListData : APIResponseBase
{
	/// <summary>
	/// Category defaults to NONE, which GetRewardTexture answers with a blank texture; AssetValue
	/// is read as a card, item, job, avatar, crystal or ability id depending on the category, and
	/// AssetNum is the amount granted.
	/// </summary>
	public masterDataManager.eAssetCategory	AssetCategoryId	= masterDataManager.eAssetCategory.NONE;
	public int								AssetValue		= 0;
	public int								AssetNum		= 0;

	/// <summary>
	/// アセット名を返す
	/// </summary>
	public string GetRewardName ()
	{
		// Name lookup is delegated to AssetSupport with the category and id; the amount is not
		// passed.
		return AssetSupport.GetRewardName(AssetCategoryId, AssetValue);
	}

	/// <summary>
	/// アセット名と取得数を返す
	/// </summary>
	public string GetRewardNameWithNum ()
	{
		// Same lookup as GetRewardName but AssetNum is passed too, for the name-and-amount text.
		return AssetSupport.GetAssetNameAndNum(AssetCategoryId, AssetValue, AssetNum);
	}

	/// <summary>
	/// アセット説明文を返す
	/// </summary>
	public string GetRewardDescription ()
	{
		// The description, like the name, depends only on category and id.
		return AssetSupport.GetAssetDescription(AssetCategoryId, AssetValue);
	}

	/// <summary>
	/// アセット画像を返す
	/// </summary>
	public void GetRewardTexture (UITexture texture, System.Action<Texture2D> callback)
	{
		// Every branch ends by invoking callback once. Categories with no dedicated icon receive a
		// new blank 100x100 Texture2D synchronously, while the others receive the texture later
		// from an RsAssetManager async load. The texture argument is passed only to the CARD
		// loader.
		switch (AssetCategoryId) {
		case masterDataManager.eAssetCategory.NONE:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.CARD:
			// The loaded card icon is forwarded to the caller's callback; the trailing true is
			// passed through to LoadCardIconAsync as is.
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(AssetValue, texture, delegate(Texture2D asset)
			{
				callback(asset);
			}, true);
			break;

		case masterDataManager.eAssetCategory.MONEY:
			RsSingleton<RsAssetManager>.Instance.LoadMoneyIconAsync(delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		case masterDataManager.eAssetCategory.ITEM:
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(AssetValue, delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		case masterDataManager.eAssetCategory.FRIEND_POINT:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.JOB:
			// For JOB, AssetValue is a job id rather than an avatar id: the job is resolved first,
			// then its default avatar, and that avatar's JobAvatarId selects the icon. Null
			// results from either lookup are not checked.
			JobData			jobData		= masterDataManager.Instance.GetJobData(AssetValue);
			JobAvatarData	avatorData	= masterDataManager.Instance.GetJobAvatarDefaultData(jobData.JobId);
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(avatorData.JobAvatarId, delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		case masterDataManager.eAssetCategory.TEAM_POINT:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.EQUIP_LIMIT:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.ABILITY_LIMIT:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.AVATAR:
			// Unlike JOB, the AVATAR category uses AssetValue directly as the avatar id.
			RsSingleton<RsAssetManager>.Instance.LoadAvatarIconAsync(AssetValue, delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		case masterDataManager.eAssetCategory.EXP:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.STAR_PIECE:
			// STAR_PIECE is drawn with the crystal icon loader, keyed by AssetValue.
			RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(AssetValue, delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		case masterDataManager.eAssetCategory.CARD_LIMIT:
			callback(new Texture2D(100, 100));
			break;

		case masterDataManager.eAssetCategory.ABILITY:
			RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(AssetValue, delegate(Texture2D asset)
			{
				callback(asset);
			});
			break;

		default:
			// Categories without a case still get a blank texture, so callers never wait forever
			// for the callback.
			callback(new Texture2D(100, 100));
			break;
		}
	}

	/// <summary>
	/// アセット画像を非同期で取得する
	/// </summary>
	/// <returns>非同期処理へのハンドル</returns>
	public Coroutine LoadImageAsync (UITexture texture)
	{
		// Returns the coroutine from AssetSupport so callers can yield on it; all three asset
		// fields and the flag true are forwarded.
		return AssetSupport.LoadImageAsync(texture, AssetCategoryId, AssetValue, AssetNum, true);
	}

	/// <summary>
	/// アセットアイコン画像を非同期で取得する
	/// </summary>
	/// <returns>非同期処理へのハンドル</returns>
	public Coroutine LoadIconAsync (UITexture texture)
	{
		// Same forwarding as LoadImageAsync but for the icon variant.
		return AssetSupport.LoadIconAsync(texture, AssetCategoryId, AssetValue, AssetNum, true);
	}
}

/// <summary>
/// チームカンストアイテム用アセットデータ
/// </summary>
[System.Serializable]
public class uTeamAssetData : APIResponseBase
{
	/// <summary>
	/// Team assets use their own category enum, eTeamAssetCategory, instead of eAssetCategory, so
	/// these entries go through the team-specific AssetSupport helpers.
	/// </summary>
	public masterDataManager.eTeamAssetCategory	TeamAssetCategoryId	= masterDataManager.eTeamAssetCategory.NONE;
	public int									AssetValue		= 0;
	public int									AssetNum		= 0;

	/// <summary>
	/// アセット名を返す
	/// </summary>
	public string GetTeamAssetName ()
	{
		// A literal 0 is passed as the third argument, so AssetNum is not used for the plain name.
		return AssetSupport.GetTeamAssetName(TeamAssetCategoryId, AssetValue, 0);
	}

	/// <summary>
	/// アセット名と取得数を返す
	/// </summary>
	public string GetTeamAssetNameWithNum ()
	{
		// Passes AssetNum so the amount can be included in the text.
		return AssetSupport.GetTeamAssetNameWithNum(TeamAssetCategoryId, AssetValue, AssetNum);
	}

	/// <summary>
	/// アセット説明文を返す
	/// </summary>
	public string GetTeamAssetDescription ()
	{
		// Description depends only on category and id.
		return AssetSupport.GetTeamAssetDescription(TeamAssetCategoryId, AssetValue);
	}

	/// <summary>
	/// アセット画像を非同期で取得する
	/// </summary>
	/// <returns>非同期処理へのハンドル</returns>
	public Coroutine LoadTeamAssetImageAsync (UITexture texture)
	{
		// No trailing flag is passed here, unlike the uRewardListData loaders.
		return AssetSupport.LoadTeamAssetImageAsync(texture, TeamAssetCategoryId, AssetValue, AssetNum);
	}

	/// <summary>
	/// アセットアイコン画像を非同期で取得する
	/// </summary>
	/// <returns>非同期処理へのハンドル</returns>
	public Coroutine LoadTeamAssetIconAsync (UITexture texture)
	{
		// Icon variant of LoadTeamAssetImageAsync with the same arguments.
		return AssetSupport.LoadTeamAssetIconAsync(texture, TeamAssetCategoryId, AssetValue, AssetNum);
	}
}

/// <summary>
/// アセットデータ
/// </summary>
public class uAssetData
{
	/// <summary>
	/// Running totals: MONEY and FRIEND_POINT entries are summed here rather than kept as separate
	/// rows.
	/// </summary>
	public int										money			= 0;
	public int										friendPoint		= 0;
	/// <summary>
	/// Both lists are created up front, so they are empty rather than null when no card or item
	/// reward was added.
	/// </summary>
	public System.Collections.Generic.List<uAssetCardData>	cardList	= new System.Collections.Generic.List<uAssetCardData>();
	public System.Collections.Generic.List<uAssetItemData>	itemList	= new System.Collections.Generic.List<uAssetItemData>();

	/// <summary>
	/// 報酬リストデータを登録する
	/// </summary>
	/// <param name="_list">The reward data list.</param>
	public void Add<T> (System.Collections.Generic.List<T> _list) where T : uRewardListData
	{
		// The method group this.Add binds to the single-entry Add<T>(T) overload, so each element
		// is classified in list order.
		_list.ForEach(this.Add);
	}

	/// <summary>
	/// 報酬データを登録する
	/// </summary>
	/// <param name="_data">The reward data.</param>
	public void Add<T> (T _data) where T : uRewardListData
	{
		// Card and item rewards become one row each, without merging, so two CARD entries with the
		// same id give two rows; MONEY and FRIEND_POINT are summed; any other category is dropped.
		switch (_data.AssetCategoryId) {
		case masterDataManager.eAssetCategory.CARD:
			uAssetCardData	card	= new uAssetCardData();

			// The card's master data is looked up from AssetValue and replaces the default
			// CardData that uAssetCardData builds.
			card.data	= masterDataManager.Instance.GetCardData(_data.AssetValue);
			card.num	= _data.AssetNum;

			cardList.Add(card);
			break;

		case masterDataManager.eAssetCategory.MONEY:
			money	+= _data.AssetNum;
			break;

		case masterDataManager.eAssetCategory.ITEM:
			uAssetItemData	item	= new uAssetItemData();

			// Same pattern for items: GetItemData(AssetValue) replaces the default ItemData.
			item.data	= masterDataManager.Instance.GetItemData(_data.AssetValue);
			item.num	= _data.AssetNum;

			itemList.Add(item);
			break;

		case masterDataManager.eAssetCategory.FRIEND_POINT:
			friendPoint	+= _data.AssetNum;
			break;
		}
	}
}

/// <summary>
/// アセットカードデータ
/// </summary>
public class uAssetCardData
{
	/// <summary>
	/// The initializer builds a CardData from a null dictionary through
	/// response_BASE.CreateInstanceMethod, so a new row holds a default object before
	/// uAssetData.Add assigns the looked-up card.
	/// </summary>
	public CardData	data	= response_BASE.CreateInstanceMethod<CardData>((System.Collections.Generic.Dictionary<string, object>)null);
	public int		num		= 0;
}

/// <summary>
/// アセットアイテムデータ
/// </summary>
public class uAssetItemData
{
	/// <summary>
	/// Same default construction as uAssetCardData, for ItemData.
	/// </summary>
	public ItemData	data	= response_BASE.CreateInstanceMethod<ItemData>((System.Collections.Generic.Dictionary<string, object>)null);
	public int		num		= 0;
}

/// <summary>
/// ショップ商品リスト
/// </summary>
public class uShopList : APIResponseBase
{
	/// <summary>
	/// Shop ids are explicit and not contiguous, since 10, 11 and 13 to 14 have no name, so values
	/// must not be treated as array indexes.
	/// </summary>
	public enum SHOP_ID								// ショップID
	{
		CHARGE_IOS						= 1,	// 課金IOS
		CHARGE_ANDROID					= 2,	// 課金ANDROID
		ITEM_SHOP						= 3,	// クリスタルショップ
		COIN_GUILD						= 4,	// ギルド交換所
		COIN_BATTLE						= 5,	// 対戦交換所
		BLACK_MARKET_ITEM				= 6,	// ブラックマーケット1
		COIN_RARE						= 7,	// レアレイド交換所
		CARD_ADD_COUNT					= 8,	// カード所持数追加
		BLACK_MARKET_SET				= 9,	// ブラックマーケットセット商品
		BLACK_MARKET_TICKET				= 12,	// ブラックマーケット2
		JOBAVATTERTICKET				= 15,	// 職業アバターチケット
		RAINBOW_ORB_SR					= 16,	// レインボーオーブSR
		RAINBOW_ORB_SSR					= 17,	// レインボーオーブSSR
		CHARGE_AUMARKET					= 18,	// AUマーケット課金
		EXCHANGE_TICKET_KIRA_SSR_1		= 19,	// SSR召喚券タケルまで
		EXCHANGE_TICKET_KIRA_SSR_2		= 20,	// SSR召喚券続編
		EXCHANGE_TICKET_SSR_1			= 21,	// アソートSSR召喚券タケルまで
		EXCHANGE_TICKET_SSR_2			= 22,	// アソートSSR召喚券続編
		EXCHANGE_TICKET_JOBAVATAR		= 23,	// 職業解放
		EXCHANGE_TICKET_SHEET_SSR		= 44,	// 背景枠SSR召喚券
		EXCHANGE_TICKET_SHEET_KIRA_SSR	= 45,	// 背景枠SSR召喚券キラ
		EXCHANGE_AVALON_WAR				= 46,	// アヴァロン・ウォー ショップID
	}
	public enum SHOP_TYPE	// ショップタイプ
	{
		MONEY			= 1,	// クリスタル課金
		EXCHANGE		= 2,	// 交換所TYPE
	}

	/// <summary>
	/// Both lists start as null; GetExchangeNeedAssetList iterates exchange without a null check,
	/// so it must be filled before that call.
	/// </summary>
	public System.Collections.Generic.List<uShopListData>	purchase	= null;
	public System.Collections.Generic.List<uShopListData>	exchange	= null;

	/// <summary>
	/// 交換商品の交換に必要なアイテムデータを一致するアイテム名で取得する
	/// </summary>
	/// <returns>The exchange need acquire list.</returns>
	/// <param name="categoryId">User status item identifier.</param>
	/// <param name="assetValue">名前管理用id</param>
	public System.Collections.Generic.List<uShopListAssetData> GetExchangeNeedAssetList (masterDataManager.eAssetCategory categoryId, int assetValue)
	{
		// Searches the exchange shops in order and returns the needList of the first product whose
		// acquireList contains an entry with the given category (compared as int) and assetValue;
		// null shop entries are skipped, and null is returned when nothing matches. Each
		// productList and acquireList must be non-null.
		foreach (uShopListData shopList in exchange) {
			if (null == shopList)
				continue;
			
			foreach (uShopListProductList productList in shopList.productList) {
				uShopListAssetData acquireList = productList.acquireList.Find(
					delegate(uShopListAssetData _obj) {
						return _obj.assetCategoryId == (int)categoryId && _obj.assetValue == assetValue;
					}
				);
				if (null == acquireList)
					continue;

				return productList.needList;
			}
		}

		return null;
	}

	
	/// <summary>
	/// dataは必ずcloneして参照しておかないと通信後に上書きされてしまう
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the shop list on the singleton; activityId is not examined.
		masterDataManager.Instance.ShopList = this;
	}
}

/// <summary>
/// ショップ商品データ
/// </summary>
public class uShopListData : APIResponseBase
{
	public int									shopId		= 0;
	public string								shopTitle;
	public int									shopType	= 0;
	public string								shopOpenTime;
	public string								shopCloseTime;
	/// <summary>
	/// The product list starts null and is filled from the response.
	/// </summary>
	public System.Collections.Generic.List<uShopListProductList>	productList	= null;
}

/// <summary>
/// ショップ商品リスト
/// </summary>
public class uShopListProductList : APIResponseBase
{
	// 固定交換用ID
	public const int	EXCHANGE_ID_CRYSTAL_TO_LIFE_ELIXER	= 501;	// ショップ交換所（クリスタル ⇒ 体力の秘薬）
	public const int	EXCHANGE_ID_CRYSTAL_TO_BATTLE_ELIXER	= 502;	// ショップ交換所（クリスタル ⇒ 闘志の秘薬）
	public const int	EXCHANGE_ID_CRYSTAL_TO_JOB			= 1001;	// クリスタル ⇒ 職業戦記
	
	// global
	public int	shopExchangeId		= 0;
	/// <summary>
	/// The shop exchange id and the purchase id are separate keys.
	/// </summary>
	public int	shopPurchaseId		= 0;
	// 共通
	public int	shopId				= 0;
	/// <summary>
	/// Only productType, displayType and conditionType carry documented codes; the other int flags
	/// here are used as received.
	/// </summary>
	public int	productType			= 0;		// 商品区分（0:購入商品 1:クリスタル交換区分 2:交換所）
	public int	tierVer				= 0;		// ティアVer
	public int	tier				= 0;
	public int	displayType			= 0;		// 追加表示種別（1:SALE 2:NEW 3:ライドホット 4:ライドコール ）
	public string	productTitle;		// 商品名
	public string	productDescription;
	public string	productId;		// 商品ID（課金のみ）
	public int	resetStatus			= 0;
	public int	conditionType		= 0;		// 制限種別（1:解放条件なし 2:1期間必要 3:周回数制限 4:各ショップによる制限 5:メールなしNEW）
	public int	conditionValue		= 0;		// クリア制限内容数値
	public string	openTime;		// 開始時間
	public string	closeTime;		// 終了時間
	public int	exchangeLimit		= 0;
	public int	prizeReceiveFlg		= 0;
	public int	exchangeCnt			= 0;		// 交換回数
	public int	isNew				= 0;		// newかどうか
	public int	imgId				= 0;
	// ショップ交換所
	public System.Collections.Generic.List<uShopListAssetData> needList	= null;		// 必要アイテム
	public System.Collections.Generic.List<uShopListAssetData> acquireList	= null;		// 交換で得るアイテム
}

/// <summary>
/// ショップ商品交換アイテム
/// </summary>
public class uShopListAssetData : APIResponseBase
{
	public int	shopExchangeDetailId	= 0;	// ショップ交換detailID
	public int	shopExchangeId			= 0;	// ショップ交換ID
	public int	exchangeAssetType		= 0;	// 交換アイテム交換の種類
	public int	assetCategoryId			= 0;	// アイテム区分
	public int	assetValue				= 0;	// 名前管理用のid
	public int	assetNum				= 0;	// 交換アイテム必要数
	public int	pattern					= 0;	// 交換アイテムの交換の種類(NORMAL/RANDOM/SELECT)
	public int	displayData1			= 0;	// 交換アイテムのids から表示用の名前を取得
	public int	displayData2			= 0;	// 交換アイテムのidm/LEVEL から表示用の名前を取得
	public int	displayData3			= 0;	// 交換アイテムのname_id/LEVEL から表示用の名前を取得
	public int	displayData4			= 0;	// 交換アイテムのnum
	public int	displayData5			= 0;	// 交換アイテムのクリスタルを取得
}

/// <summary>
/// ショップ交換所リスト
/// </summary>
public class APIExchangeTicketShopList : APIResponseBase
{
	/// <summary>
	/// Only the list of exchange shop entries; the type has no PostProc, so nothing is published to
	/// masterDataManager here.
	/// </summary>
	public System.Collections.Generic.List<APIExchangeTicketShopData> shopList	= null;
}

/// <summary>
/// ショップ交換データ
/// </summary>
public class APIExchangeTicketShopData : APIResponseBase
{
	public int										bannerId		= 0;
	public System.Collections.Generic.List<int>		shopIdList		= null;
	public System.Collections.Generic.List<int>		costTypeList	= null;
	public int										newPlaceId		= 0;	// HOMEのショップもNEW管理に置き換えるため
																			// 機能としてだけつけて実装準備
	public System.Collections.Generic.List<int>		newPlaceIdList	= null;	// new管理用
	/// <summary>
	/// These int fields have no documented codes and no logic reads them in this class.
	/// </summary>
	public int										isList			= 0;
	public int										isKira			= 0;
	public int										isSpJob			= 0;
	public int										monthNum		= 0;
	public string									limitText;
	public int										isOpen			= 0;
}

/// <summary>
/// ショップ新規追加情報取得
/// </summary>
public class uShopNewInformation : APIResponseBase
{
	///.place値
	public enum PLACE_ID
	{
		/// <summary>
		/// Values 1 to 16 are single places; the 12xx to 15xx groups are separate variants listed
		/// by their own comments. PLACE_TICKET_AVATOR_SHOP is 16 even though it is declared last.
		/// </summary>
		PLACE_ICON_ROYAL_PALACE = 1,			// WorldMAPアイコンから王宮を選択してメニュー表示したもの
		PLACE_ROYAL_PLACE_RAID = 2,				// 王宮（アイテム交換所 レアレイド）
		PLACE_ROYAL_PLACE_COIN = 3,				// 王宮（アイテム交換所 対戦コイン）
		PLACE_ROYAL_PLACE_MARKET = 4,			// 王宮（アイテム交換所 マーケット）
		PLACE_RAID_EXCHANGE_ITEM_SR = 5,		// アイテム交換所（レアレイド SRショップ）
		PLACE_RAID_EXCHANGE_ITEM_SSR = 6,		// アイテム交換所（レアレイド SSRショップ）
		PLACE_COIN_EXCHANGE_GOLD = 7,			// アイテム交換所（対戦コイン ゴールド）
		PLACE_COIN_EXCHANGE_PLATINUM = 8,		// アイテム交換所（対戦コイン プラチナ）
		PLACE_COIN_EXCHANGE_BLACK = 9,			// アイテム交換所（対戦コイン ブラック）
		PLACE_MARKET_SHOP = 10,					// アイテム交換所（マーケット ショップ）
		PLACE_TICKET_SHOP = 11,					// ショップ交換所
		PLACE_TICKET_KIRA_SSR_A_SHOP = 12,		// ショップ交換所（SSRキラ召喚券 魔神様の弟子たち）
		PLACE_TICKET_KIRA_SSR_B_SHOP = 13,		// ショップ交換所（SSRキラ召喚券 本編）
		PLACE_TICKET_SSR_A_SHOP = 14,			// ショップ交換所（SSR召喚券 魔神様の弟子たち）
		PLACE_TICKET_SSR_B_SHOP = 15,			// ショップ交換所（SSR召喚券 本編）

		PLACE_TICKET_KIRA_SSR_A_SHOP_30 = 1219,	// ショップ交換所（SSRキラ召喚券 魔神様の弟子たち 30枚）
		PLACE_TICKET_KIRA_SSR_A_SHOP_29 = 1220,	// ショップ交換所（SSRキラ召喚券 魔神様の弟子たち 29枚）
		PLACE_TICKET_KIRA_SSR_A_SHOP_28 = 1221,	// ショップ交換所（SSRキラ召喚券 魔神様の弟子たち 28枚）
		PLACE_TICKET_KIRA_SSR_A_SHOP_F = 1222,	// ショップ交換所（SSRキラ召喚券 魔神様の弟子たち 背景枠）

		PLACE_TICKET_KIRA_SSR_B_SHOP_30 = 1324,	// ショップ交換所（SSRキラ召喚券 本編 30枚）
		PLACE_TICKET_KIRA_SSR_B_SHOP_29 = 1325,	// ショップ交換所（SSRキラ召喚券 本編 29枚）
		PLACE_TICKET_KIRA_SSR_B_SHOP_28 = 1326,	// ショップ交換所（SSRキラ召喚券 本編 28枚）
		PLACE_TICKET_KIRA_SSR_B_SHOP_F = 1327,	// ショップ交換所（SSRキラ召喚券 本編 背景枠）
		
		PLACE_TICKET_SSR_A_SHOP_30 = 1429,		// ショップ交換所（SSR召喚券 魔神様の弟子たち 30枚）
		PLACE_TICKET_SSR_A_SHOP_29 = 1430,		// ショップ交換所（SSR召喚券 魔神様の弟子たち 29枚）
		PLACE_TICKET_SSR_A_SHOP_28 = 1431,		// ショップ交換所（SSR召喚券 魔神様の弟子たち 28枚）
		PLACE_TICKET_SSR_A_SHOP_F = 1432,		// ショップ交換所（SSR召喚券 魔神様の弟子たち 背景枠）
		
		PLACE_TICKET_SSR_B_SHOP_30 = 1534,		// ショップ交換所（SSR召喚券 本編 30枚）
		PLACE_TICKET_SSR_B_SHOP_29 = 1535,		// ショップ交換所（SSR召喚券 本編 29枚）
		PLACE_TICKET_SSR_B_SHOP_28 = 1536,		// ショップ交換所（SSR召喚券 本編 28枚）
		PLACE_TICKET_SSR_B_SHOP_F = 1537,		// ショップ交換所（SSR召喚券 本編 背景枠）
		
		PLACE_TICKET_AVATOR_SHOP = 16,			// ショップ交換所 職業解放
	};
	
	/// <summary>
	/// Plain constant kept next to the place enum; nothing in this class reads it.
	/// </summary>
	public const int PLACE_ID_HOME_MAX = 12;

	public System.Collections.Generic.List<uShopNewInformationData> placeList	= null;

	/// <summary>
	/// dataは必ずcloneして参照しておかないと通信後に上書きされてしまう
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Stores the new-item flags on the singleton; placeList entries pair a place value with an
		// isNew flag.
		masterDataManager.Instance.ShopNewInformation = this;
	}
}

public class uShopNewInformationData : APIResponseBase
{
	public int	place	= 0;
	public int	isNew	= 0;
}

/// <summary>
/// 直近のメール＆つぶやきリスト
/// </summary>
public class uSocialMessageList : APIResponseBase
{
	/// <summary>
	/// The list starts null and is published as is by PostProc.
	/// </summary>
	public System.Collections.Generic.List<uSocialMessageItem> messageList	= null;

	/// <summary>
	/// dataは必ずcloneして参照しておかないと通信後に上書きされてしまう
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserSocialMessageList = this;
	}
}

/// <summary>
/// メールアイテム情報(ユーザーメール、系統問わずこれ)
/// </summary>
public class uSocialMessageItem : APIResponseBase
{
	/// <summary>
	/// Two code sets share this enum: category values 0 to 7 and bit values 1, 2, 4, 8, 16, 32 and
	/// 64. BIT_USER_BBS equals USER_BBS (1), BIT_BRANK equals BRANK (2) and BIT_FRIEND_ACTION
	/// equals YELL (4), so those names cannot be told apart after loading.
	/// </summary>
	public enum MessageType	// メール分類的なのはここに書く
	{
		ALL					= 0,
		USER_BBS			= 1,								// ユーザー間メール
		BRANK				= 2,								// ランキング報告
		FRIEND_ACTION		= 3,								// フレンドか否か
		YELL				= 4,								// 叫びメール
		RAIDBOSS_DEFEAT		= 5,								// レアレイドボス討伐完了メール
		FRIEND_APPLY		= 6,								// オン再申請
		GUILD_APPLY			= 7,								// ギルド申請

		BIT_USER_BBS		= 1 << 0,	// ユーザー間メール
		BIT_BRANK			= 1 << 1,	// ランキング報告
		BIT_FRIEND_ACTION	= 1 << 2,	// フレンドか否か
		BIT_YELL			= 1 << 3,	// 叫びメール
		BIT_RAIDBOSS_DEFEAT	= 1 << 4,	// レアレイドボス討伐完了メール
		BIT_FRIEND_APPLY	= 1 << 5,	// オン再申請
		BIT_GUILD_APPLY		= 1 << 6,	// ギルド申請
		
	}

	public int				id			= 0;
	public int				userId		= 0;
	public string			nickname	= null;
	public string			message		= null;
	/// <summary>
	/// Starts at ALL (0); the received code is rewritten by UpdateInstance.
	/// </summary>
	public MessageType		type		= MessageType.ALL;
	public int				jobAvatarId	= 0;
	public int				level		= 0;
	public string			createTime	= null;
	public int				isFriend	= 0;
	public int				friendStatus= 0;
	public int				isGuild		= 0;
	public int				btRank		= 0;
	public string			teamName	= null;
	public int				totalStatus	= 0;
	public int				isNew		= 0;
	/// <summary>
	/// Nested object holding the sender's leader attack and defense card ids.
	/// </summary>
	public leaderEquipmentData	leaderEquipment;

	/// <summary>
	/// Rewrites the received type through a fixed table: 1 stays USER_BBS, 2 stays BRANK, 4 becomes
	/// FRIEND_ACTION (3), 8 becomes YELL (4) and 16 becomes RAIDBOSS_DEFEAT (5); any other value is
	/// left unchanged. The mapping is not idempotent: running it again would turn the YELL (4) just
	/// produced into FRIEND_ACTION.
	/// </summary>
	protected override void UpdateInstance()
	{
		System.Collections.Generic.Dictionary<MessageType, MessageType>	items	= new System.Collections.Generic.Dictionary<MessageType, MessageType>();

		// Keys are distinct numbers (1, 2, 4, 8, 16), so Dictionary.Add does not throw; adding
		// both USER_BBS and BIT_USER_BBS as keys would throw, because they share the value 1.
		items.Add(MessageType.USER_BBS,			MessageType.USER_BBS);
		items.Add(MessageType.BRANK,			MessageType.BRANK);
		items.Add(MessageType.YELL,				MessageType.FRIEND_ACTION);
		items.Add(MessageType.BIT_YELL,			MessageType.YELL);
		items.Add(MessageType.BIT_RAIDBOSS_DEFEAT,	MessageType.RAIDBOSS_DEFEAT);

		if (items.ContainsKey(type))
		{
			type = items[type];
		}
	}
}

/// <summary>
/// ソーシャル用レスポンスネスト情報：？
/// </summary>
public class leaderEquipmentData : APIResponseBase
{
	public int	leaderAttackCardId	= 0;
	public int	leaderDefenseCardId	= 0;
}

/// <summary>
/// 秘匿情報すら所持しているかどうか
/// </summary>
public class uSpecialCardInfo : APIResponseBase
{
	public System.Collections.Generic.List<uSpecialCardInfoList>	cardList	= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the special card info on the singleton for the ownership checks below.
		masterDataManager.Instance.UserSpecialCardInfo = this;
	}

	/// <summary>
	/// 秘匿情報が該当したかどうか
	/// </summary>
	public bool	IsHaveCardId (int cardId)
	{
		// Uses the first entry whose cardId matches; no entry means false, otherwise the server's
		// haveFlg is returned. cardList must be non-null.
		uSpecialCardInfoList	item	= cardList.Find(
			delegate(uSpecialCardInfoList x) {
				return x.cardId == cardId;
			}
		);

		if (null == item) {
			return false;
		}

		return item.haveFlg;
	}

	/// <summary>
	/// 同じカードファミリーを持っているかどうか
	/// </summary>
	public bool HasSameSeriesCard (int cardId)
	{
		// Matches by card series instead of exact card id; an unknown card id gives false before
		// any search.
		CardData cardData = masterDataManager.Instance.GetCardData(cardId);

		if (null == cardData) {
			return false;
		}

		int			seriesId	= cardData.CardSeriesId;
		uSpecialCardInfoList	item	= cardList.Find(
			delegate(uSpecialCardInfoList x) {
				return x.cardSeriesId == seriesId;
			}
		);

		// ファミリIDでヒットしなかった場合は進化対象が十全に探し、見つかったもののIDのファミリで再検索を行う
		if (null == item) {
			// Fallback walk when the series itself has no entry: find an evolution record for the
			// current series, jump to the series of its EvolutionStep7 card and search cardList
			// again. The walk ends on a match, when no record exists, when the step 7 card is
			// missing, or when that card's series equals the one just searched. For example,
			// series 10 with no entry, whose step 7 card is in series 20, which has an entry,
			// returns that entry's haveFlg.
			CardEvolutionData	beforeCardEvolutionData	= null;
			do {
				beforeCardEvolutionData	= masterDataManager.Instance.MasterCardEvolutionList.Find(
					delegate(CardEvolutionData x) {
						return x.CardSeriesId == seriesId;
					}
				);
				// The record is tested through its own conversion to bool rather than by
				// comparison with null; the do-while condition uses the null comparison.
				if (beforeCardEvolutionData) {
					CardData	lastCardData	= masterDataManager.Instance.GetCardData(beforeCardEvolutionData.EvolutionStep7);
					if (null == lastCardData) {
						break;
					}
					// If the last step card belongs to the same series that was searched, the walk
					// stops with no match.
					if (lastCardData.CardSeriesId == seriesId) {
						break;
					}
					// seriesId is reassigned before the next Find, and the lambdas capture that
					// variable, so each search and the next loop pass use the updated series.
					seriesId				= lastCardData.CardSeriesId;
					item					= cardList.Find(
						delegate(uSpecialCardInfoList x) {
							return x.cardSeriesId == seriesId;
						}
					);
					if (null != item) {
						break;
					}
				}
			} while (null != beforeCardEvolutionData);
		}
		// Reached when neither the direct search nor the evolution walk found an entry.
		if (null == item) {
			return false;
		}

		return item.haveFlg;

	}
}

/// <summary>
/// 秘匿情報
/// </summary>
public class uSpecialCardInfoList : APIResponseBase
{
	public int		specialCardInfoId	= 0;
	public int		cardSeriesId		= 0;
	public int		cardId				= 0;
	public bool		haveFlg				= false;
	/// <summary>
	/// Free-text comment from the response; no code here reads it.
	/// </summary>
	public string	comment;

	// そのカードファミリーを所持しているか
	public bool RealHaveFlg
	{
		// Computed from the local card list instead of the server's haveFlg: true when any owned
		// card shares this entry's cardSeriesId, and false when the card list or its inner list is
		// null.
		get {

			if (null == masterDataManager.Instance.UserCardList) {
				return false;
			}
			if (null == masterDataManager.Instance.UserCardList.userCardList) {
				return false;
			}

			return (masterDataManager.Instance.UserCardList.userCardList.Find(
				delegate(uUserCard x) {
					// Each owned card's cardData must be non-null, since its CardSeriesId is read
					// unchecked.
					return x.cardData.CardSeriesId == cardSeriesId;
				}
			) != null);
		}
	}
	
}

/// <summary>
/// ストーリー・クエスト 結果
/// </summary>
public class uStoryQuestBossResult : APIResponseBase
{
	public int	status		= 0;
	public int	areaClearFlg	= 0;

	/// <summary>
	/// Three reward lists, for the boss battle, stage clear and area clear; each starts null.
	/// </summary>
	public System.Collections.Generic.List<uQuestRewardData>	areaBossBattleReward	= null;
	public System.Collections.Generic.List<uQuestRewardData>	storyQuestStageClearReward	= null;
	public System.Collections.Generic.List<uQuestRewardData>	storyQuestAreaClearReward	= null;

	/// <summary>
	/// Movie ids to play, or null when the response carries none.
	/// </summary>
	public System.Collections.Generic.List<int> storyQuestMovieIdList	= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the boss result; activityId is ignored.
		masterDataManager.Instance.StoryQuestBossResult = this;
	}
}

/// <summary>
/// ストーリー・クエスト ボス挑戦情報
/// </summary>
public class uStoryQuestBossStart : APIResponseBase
{
	/// <summary>
	/// Top-level stamina value plus the details of the boss being challenged.
	/// </summary>
	public int								stamina					= 0;
	public uStoryQuestBossStartInfo			storyQuestStageBoss		= null;
	public int								defeatAttackCount		= 0;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the challenge info on the singleton for the battle screens.
		masterDataManager.Instance.StoryQuestBossStart = this;
	}
}

/// <summary>
/// ストーリー・クエスト ボス挑戦情報 - 詳細
/// </summary>
public class uStoryQuestBossStartInfo : APIResponseBase
{
	/// <summary>
	/// Plain detail fields; needStamina, exp, money and attackCount are used as received.
	/// </summary>
	public int		storyQuestStageBossId	= 0;
	public int		storyQuestStageId		= 0;
	public int		raidbossId				= 0;
	public int		needStamina				= 0;
	public int		exp						= 0;
	public int		money					= 0;
	public int		attackCount				= 0;
	public int		rewardGroupId			= 0;
}

/// <summary>
/// ストーリー・クエスト 進捗情報
/// </summary>
public class uStoryQuestMissionInfo : APIResponseBase
{
	/// <summary>
	/// A single area object despite the plural name, reached through the singleton after PostProc.
	/// </summary>
	public uStoryQuestMissionAreaInfo		areaList				= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes mission progress; activityId is not checked.
		masterDataManager.Instance.StoryQuestMissionInfo = this;
	}
}

/// <summary>
/// ストーリー・クエスト 進捗情報 - エリア
/// </summary>
public class uStoryQuestMissionAreaInfo : APIResponseBase
{
	/// <summary>
	/// Values start at 1; areaStatus has no initializer, so an unset status reads as 0, which has
	/// no name here.
	/// </summary>
	public enum AREA_STATUS
	{
		LOCK		= 1,	// ロック
		NEW			= 2,	// NEW
		UNLOCK		= 3,	// 開放中
		CLEAR		= 4,	// クリア済
	}

	public int								areaId					= 0;
	public AREA_STATUS						areaStatus;
	public System.Collections.Generic.List<uStoryQuestMissionInfoStageInfo>	stageList				= null;
}

/// <summary>
/// ストーリー・クエスト 進捗情報 - ステージ
/// </summary>
public class uStoryQuestMissionInfoStageInfo : APIResponseBase
{
	/// <summary>
	/// Same 1 to 4 scale as the area status; an unset stageStatus is likewise 0.
	/// </summary>
	public enum STAGE_STATUS
	{
		LOCK		= 1,	// ロック
		NEW			= 2,	// NEW
		UNLOCK		= 3,	// 開放中
		CLEAR		= 4,	// クリア済
	}

	public int								stageId					= 0;
	public STAGE_STATUS						stageStatus;
	public System.Collections.Generic.List<uStoryQuestMissionInfoStageMissionInfo>	missionList	= null;
}

/// <summary>
/// ストーリー・クエスト 進捗情報 - ステージ - ミッション
/// </summary>
public class uStoryQuestMissionInfoStageMissionInfo : APIResponseBase
{
	/// <summary>
	/// Same 1 to 4 scale; missionStatus defaults to 0 until set.
	/// </summary>
	public enum MISSION_STATUS
	{
		LOCK		= 1,	// ロック
		NEW			= 2,	// NEW
		UNLOCK		= 3,	// 開放中
		CLEAR		= 4,	// クリア済
	}

	public int								missionId				= 0;
	/// <summary>
	/// Progress count as received, with no range check in this class.
	/// </summary>
	public int								progress				= 0;
	public MISSION_STATUS					missionStatus;
}

/// <summary>
/// ストーリー・クエスト ミッション挑戦情報 結果
/// </summary>
public class uStoryQuestMissionResult : APIResponseBase
{
	/// <summary>
	/// Wraps a single uQuestMissionResultData.
	/// </summary>
	public uQuestMissionResultData			missionResult	= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the mission result; activityId is ignored.
		masterDataManager.Instance.StoryQuestMissionResult = this;
	}
}

/// <summary>
/// ストーリー・クエスト ミッション挑戦情報
/// </summary>
public class uStoryQuestMissionStart : APIResponseBase
{
	/// <summary>
	/// Explicit empty constructor; all members are auto-properties that stay null or 0 until set.
	/// </summary>
	public uStoryQuestMissionStart()
	{
	}

	// 以下、レスポンスで返ってくる情報
	public uQuestMissionResultData			missionResult	{ get; set; }
	/// <summary>
	/// Movie id lists for this mission: general, prologue and epilogue.
	/// </summary>
	public System.Collections.Generic.List<int> storyQuestMovieIdList	{ get; set; }
	public System.Collections.Generic.List<int> prologueMovie	{ get; set; }
	public System.Collections.Generic.List<int> epilogueMovie	{ get; set; }
	/// <summary>
	/// Clear data delivered with the mission start.
	/// </summary>
	public uQuestMissionClearData			clearData { get; set; }

	// 以下、クライアントでスタミナ減少演出に使用する値
	public int								beforeStamina	{ get; set; }

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the mission start so the stamina animation can read beforeStamina from the
		// singleton.
		masterDataManager.Instance.StoryQuestMissionStart = this;
	}
}

/// <summary>
/// ストーリー・クエスト トップ
/// </summary>
public class uStoryQuestTop : APIResponseBase
{
	/// <summary>
	/// The user's current progress, one entry per area, and the current campaign, each null until
	/// filled.
	/// </summary>
	public uStoryQuestUserTopProgressInfo						userStoryQuest	= null;
	public System.Collections.Generic.List<uStoryQuestTopAreaInfo>	areaList		= null;
	public uStoryQuestTopCampaignInfo							campaignInfo	= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the quest top data; activityId is ignored.
		masterDataManager.Instance.StoryQuestTop = this;
	}
}

/// <summary>
/// ストーリー・クエスト トップ - 現在進行情報
/// </summary>
public class uStoryQuestUserTopProgressInfo : APIResponseBase
{
	public int								userStoryQuestMissionId	= 0;
	public int								storyQuestAreaId		= 0;
	public int								storyQuestStageId		= 0;
	public int								storyQuestMissionId		= 0;
	/// <summary>
	/// Progress value for the mission identified above.
	/// </summary>
	public int								progress				= 0;
}

/// <summary>
/// ストーリー・クエスト トップ - 各エリア情報
/// </summary>
public class uStoryQuestTopAreaInfo : APIResponseBase
{
	public int								areaId			= 0;
	/// <summary>
	/// openFlg and openingFlg are separate int flags; nothing in this class reads either.
	/// </summary>
	public int								openFlg			= 0;
	public int								stageId			= 0;
	public int								openingFlg		= 0;
	/// <summary>
	/// The last played mission id for this area.
	/// </summary>
	public int 								playedMissionId	= 0;
}

/// <summary>
/// ストーリー・クエスト トップ - 選択できるエリアキャンペーン情報
/// </summary>
public class uStoryQuestTopCampaignInfo : APIResponseBase
{
	public int								storyTalkCampaignId	= 0;
	/// <summary>
	/// Campaign start and end times are kept as strings, with no parsing here.
	/// </summary>
	public string							startTime			= null;
	public string							endTime				= null;
	public string							bannerBundleName	= null;
}

/// <summary>
/// API-0300-0032 既読ストーリーリスト一覧取得
/// </summary>
public class uStoryTalkGetInfo : APIResponseBase
{
	/// <summary>
	/// Ids of story talks already read, and ids of the talk campaigns.
	/// </summary>
	public System.Collections.Generic.List<int>		storyTalkIdList				= null;
	public System.Collections.Generic.List<int>		storyTalkCampaignList		= null;

	/// <summary>
	/// unitillityAPIのメソッドを上書きしている
	/// </summary>
	public override void PostProc(string activityId)
	{
		// Publishes the read-story list on the singleton.
		masterDataManager.Instance.StoryTalkGetInfo = this;
	}
}

/// <summary>
/// サブ種族戦記 ミッション挑戦詳細
/// </summary>
public class uSubspeciesMissionStart : APIResponseBase
{
	/// <summary>
	/// Explicit empty constructor; missionResult stays null until set.
	/// </summary>
	public uSubspeciesMissionStart()
	{
	}

	// 以下、レスポンスで返ってくる情報
	public uQuestMissionResultData			missionResult	{ get; set; }
}

/// <summary>
/// サブ種族戦記 TOP情報
/// </summary>
public class uSubspeciesTop : APIResponseBase
{
	/// <summary>
	/// Hunt event info, the mission list and an overall defeat count; this type has no PostProc.
	/// </summary>
	public uHuntData							huntData			= null;
	public System.Collections.Generic.List<uHuntMissionListData>	missionList		= null;
	public int								allKnightDefeatCount = 0;
}

/// <summary>
/// サブ種族戦記 ハント情報
/// </summary>
public class uHuntData : APIResponseBase
{
	/// <summary>
	/// Implicit numbering after CLOSE = 0 gives NOTICE 1, OPEN 2 and FINISH 3.
	/// </summary>
	public enum STATUS
	{
		CLOSE	= 0,
		NOTICE,
		OPEN,
		FINISH,
	}

	public int								huntId			= 0;
	public string							eventName		= null;
	public string							openTime		= null;
	public string							startTime		= null;
	public string							endTime			= null;
	public string							closeTime		= null;
	/// <summary>
	/// Defaults to CLOSE, which is 0.
	/// </summary>
	public STATUS							status			= STATUS.CLOSE;
}

/// <summary>
/// サブ種族戦記 ミッション情報
/// </summary>
public class uHuntMissionListData : APIResponseBase
{
	/// <summary>
	/// Per-mission counters; lockFlg is an int flag used as received.
	/// </summary>
	public int							missionId			= 0;
	public int							raidbossId			= 0;
	public int							dailyCount			= 0;
	public int							gauge				= 0;
	public int							loopCount			= 0;
	public int							lockFlg				= 0;
}
