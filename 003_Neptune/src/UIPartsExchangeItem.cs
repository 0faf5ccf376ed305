/*
 * Drives one row of an exchange shop list. SetView takes a product and a need type, picks a layout
 * (MARKET for item sets, NORMAL for single assets), and fills the title, remaining count, sold-out
 * state, cost labels and a close-time or countdown label. It then loads a thumbnail asynchronously
 * for the asset category. Three dictionaries built in Awake route need types and asset categories
 * to the cost, setup and click handlers. Callers set NeedType, Product and IsSet before SetView,
 * because every label setter switches on the layout chosen there. OnClick_Detail may first clear
 * the product's new flag through the server, then opens the matching detail dialog while m_isClick
 * blocks repeated taps.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class UIPartsExchangeItem : MonoBehaviour
{
	/// <summary>
	/// Currency the product costs. SetView dispatches on it through needTypeDic, so every value
	/// here needs an entry there.
	/// </summary>
	public enum ExchangeNeedType
	{
		GOLD_COIN,
		PLUTINAM_COIN,
		BLACK_COIN,
		CRYSTAL
	}

	/// <summary>
	/// The integer values matter: SetView writes (int)listType into toggleListType.indexValue, and
	/// NewMark uses it as an index into toggleNewMarkList, so the order here must match the order
	/// of those UI states and list entries.
	/// </summary>
	public enum TOGGLE_LIST_TYPE
	{
		MARKET,
		NORMAL,
		JOBAVATAR
	}

	[SerializeField]
	private UICompositeToggle toggleNewMark;

	/// <summary>
	/// Indexed by (int)listType in NewMark, so it needs an entry for every layout that is used.
	/// </summary>
	[SerializeField]
	private List<UICompositeToggle> toggleNewMarkList;

	[SerializeField]
	private UILabel LabelLimitMarket_RedOnly;

	[SerializeField]
	private UILabel LabelLimitMarket_BlueOnly;

	[SerializeField]
	private UILabel LabelLimitMarket_RedOrBlue;

	[SerializeField]
	private UILabel LabelLimitNormal;

	[SerializeField]
	private UILabel LabelLimitJobAvatar;

	[SerializeField]
	private UILabel LabelCrystalNeed;

	[SerializeField]
	private UILabel LabelFreeCrystalNeed;

	[SerializeField]
	private UILabel LabelCoinNeedNormal;

	[SerializeField]
	private UILabel LabelCoinNeedJobAvatar;

	[SerializeField]
	private UILabel LabelCloseTime;

	[SerializeField]
	private UIWidget closeTimeWidget;

	[SerializeField]
	private UILabel LabelTitleNameMarket;

	[SerializeField]
	private UICompositeToggle toggleTitleNameMarket;

	[SerializeField]
	private UILabel LabelTitleNameNormal;

	[SerializeField]
	private UICompositeToggle toggleTitleNameNormal;

	[SerializeField]
	private UILabel LabelTitleNameJobAvatar;

	[SerializeField]
	private UICompositeToggle coinToggleNormal;

	[SerializeField]
	private UICompositeToggle coinToggleJobAvatar;

	/// <summary>
	/// Set from outside through NeedType before SetView. It is also forwarded to every detail
	/// dialog and decides which cached shop list has its new flag cleared.
	/// </summary>
	private ExchangeNeedType needType;

	/// <summary>
	/// Total cost shown on the coin label or the first crystal label, summed in SetView from
	/// needList.
	/// </summary>
	private int needNum;

	/// <summary>
	/// Second crystal total. Only category-11 needs with assetValue 2 add to it; it stays 0 for
	/// other costs.
	/// </summary>
	private int needNum2;

	public bool textureLoadEnd;

	/// <summary>
	/// When true, Update refreshes the countdown label every frame. SetView sets it only for
	/// products with resetStatus 1.
	/// </summary>
	private bool isUpdateLimit;

	/// <summary>
	/// Maps each need type to the method that writes its cost labels and coin icon index.
	/// </summary>
	private Dictionary<ExchangeNeedType, Action> needTypeDic;

	/// <summary>
	/// Maps the first acquired asset's category to the method that sets the title and starts the
	/// thumbnail load. Categories not listed here get neither.
	/// </summary>
	private Dictionary<masterDataManager.eAssetCategory, Action<uShopListAssetData>> setDataDic;

	/// <summary>
	/// Maps the asset category to the method that opens its detail dialog. OnClick_Detail checks
	/// ContainsKey, so unlisted categories do nothing on click.
	/// </summary>
	private Dictionary<masterDataManager.eAssetCategory, Action> onClickDic;

	[SerializeField]
	private UICompositeToggle toggleListType;

	private TOGGLE_LIST_TYPE listType;

	[SerializeField]
	private UICompositeToggle toggleFullOrSmall;

	[SerializeField]
	private UITexture ThumbMarketSmall;

	[SerializeField]
	private UITexture ThumbMarketFull;

	[SerializeField]
	private UITexture ThumbNormal;

	[SerializeField]
	private UITexture ThumbJobAvatar;

	[SerializeField]
	private UITexture ThumbMarket;

	[SerializeField]
	private UICompositeToggle toggleMarketUseCrystal;

	[SerializeField]
	private UICompositeToggle toggleMarketSoldOut;

	[SerializeField]
	private UICompositeToggle toggleMarketGray;

	[SerializeField]
	private UILabel LabelMarketOrRedCrystal;

	[SerializeField]
	private UILabel LabelMarketOrBlueCrystal;

	[SerializeField]
	private UILabel LabelMarketRedCrystal;

	[SerializeField]
	private UILabel LabelMarketBlueCrystal;

	[SerializeField]
	private UICompositeToggle toggleNormalSoldOut;

	[SerializeField]
	private UICompositeToggle toggleGoldPanelSoldOut;

	[SerializeField]
	private UICompositeToggle togglePlatinumPanelSoldOut;

	[SerializeField]
	private UICompositeToggle redCrystalSpr;

	[SerializeField]
	private UICompositeToggle blueCrystalSpr;

	[SerializeField]
	private UICompositeToggle redCrystalSprOnly;

	[SerializeField]
	private UICompositeToggle blueCrystalSprOnly;

	/// <summary>
	/// Passed through to the item-set detail dialog when it opens. Nothing else here invokes it.
	/// </summary>
	public Action Callback;

	private bool is_soldout;

	/// <summary>
	/// Tap guard. OnClick_Detail sets it, and it is cleared when a dialog closes, when the new-flag
	/// request fails, or when SetView runs again.
	/// </summary>
	private bool m_isClick;

	/// <summary>
	/// Delegate the single-asset dialogs run once on close. It resets m_isClick, and each close
	/// handler nulls it after use so it cannot fire twice.
	/// </summary>
	private Action m_execCallback;

	private uShopListProductList m_Product;

	private masterDataManager.eAssetCategory assetCategoryId;

	private uShopListAssetData assetData;

	/// <summary>
	/// True for item-set products. It selects the MARKET layout, the set icon load and the set
	/// detail dialog.
	/// </summary>
	private bool m_isSet;

	/// <summary>
	/// Hour of day that resets happen at, read in SetView from a master constant. It stays 0 if the
	/// constant is missing or not an integer.
	/// </summary>
	private int m_limitHour;

	public ExchangeNeedType NeedType
	{
		set
		{
			needType = value;
		}
	}

	public TOGGLE_LIST_TYPE ListType
	{
		get
		{
			return listType;
		}
		set
		{
			listType = value;
		}
	}

	public uShopListProductList Product
	{
		set
		{
			m_Product = value;
		}
	}

	public bool IsSet
	{
		set
		{
			m_isSet = value;
		}
	}

	/// <summary>
	/// The dictionaries must exist before SetView or a click uses them. Building them here ties
	/// that to the component's Unity lifecycle rather than to the caller.
	/// </summary>
	private void Awake()
	{
		CreateNeedTypeDictinary();
		CreateSetDataDictionary();
		CreateOnClickDictionary();
	}

	/// <summary>
	/// Runs every frame. For resetStatus 1 products this keeps the seconds in the countdown
	/// current.
	/// </summary>
	private void Update()
	{
		if (isUpdateLimit)
		{
			UpdateLimitTime();
		}
	}

	private void CreateSetDataDictionary()
	{
		setDataDic = new Dictionary<masterDataManager.eAssetCategory, Action<uShopListAssetData>>();
		setDataDic[masterDataManager.eAssetCategory.CARD] = SetCard;
		setDataDic[masterDataManager.eAssetCategory.ABILITY] = SetAbility;
		setDataDic[masterDataManager.eAssetCategory.ITEM] = SetItem;
		setDataDic[masterDataManager.eAssetCategory.CHAT_STAMP] = SetChatStamp;
		setDataDic[masterDataManager.eAssetCategory.JOB] = SetJob;
		setDataDic[masterDataManager.eAssetCategory.AVATAR] = SetAvater;
		setDataDic[masterDataManager.eAssetCategory.DECK_COST] = SetDeckCost;
		setDataDic[masterDataManager.eAssetCategory.CARD_LIMIT] = SetCardLimit;
		setDataDic[masterDataManager.eAssetCategory.STAR_PIECE] = SetCrystal;
	}

	private void CreateOnClickDictionary()
	{
		onClickDic = new Dictionary<masterDataManager.eAssetCategory, Action>();
		onClickDic[masterDataManager.eAssetCategory.CARD] = OnClickCard;
		onClickDic[masterDataManager.eAssetCategory.ABILITY] = OnClickAbility;
		onClickDic[masterDataManager.eAssetCategory.ITEM] = OnClickItem;
		onClickDic[masterDataManager.eAssetCategory.CHAT_STAMP] = OnClickChatStamp;
		onClickDic[masterDataManager.eAssetCategory.JOB] = OnClickJOB;
		onClickDic[masterDataManager.eAssetCategory.AVATAR] = OnClickAvatar;
		onClickDic[masterDataManager.eAssetCategory.DECK_COST] = OnClickDeckCost;
		onClickDic[masterDataManager.eAssetCategory.CARD_LIMIT] = OnClickCardLimit;
		onClickDic[masterDataManager.eAssetCategory.STAR_PIECE] = OnClickCrystal;
	}

	private void CreateNeedTypeDictinary()
	{
		needTypeDic = new Dictionary<ExchangeNeedType, Action>();
		needTypeDic[ExchangeNeedType.GOLD_COIN] = NeedGoldCoin;
		needTypeDic[ExchangeNeedType.PLUTINAM_COIN] = NeedPlutinamCoin;
		needTypeDic[ExchangeNeedType.BLACK_COIN] = NeedBlackCoin;
		needTypeDic[ExchangeNeedType.CRYSTAL] = NeedCrystal;
	}

	/// <summary>
	/// Does nothing if no product was assigned. The steps are ordered: listType must be decided
	/// first, because the title, sold-out, limit and cost setters all switch on it and write to
	/// different labels per layout.
	/// </summary>
	public void SetView()
	{
		if (m_Product == null)
		{
			return;
		}
		// With an empty acquireList, assetData and listType keep their earlier values. A reused
		// row then keeps its previous layout and category.
		if (m_Product.acquireList.Count > 0)
		{
			assetData = m_Product.acquireList[0];
			assetCategoryId = (masterDataManager.eAssetCategory)assetData.assetCategoryId;
			if (m_isSet)
			{
				listType = TOGGLE_LIST_TYPE.MARKET;
			}
			else
			{
				listType = TOGGLE_LIST_TYPE.NORMAL;
			}
			toggleListType.indexValue = (int)listType;
		}
		SetTitleName(m_Product.productTitle);
		string limitText;
		is_soldout = false;
		// An exchangeLimit of 0 or less means no limit: a fixed text is shown and the item is
		// never sold out. Otherwise the remainder is shown. For example, limit 5 with count 3
		// shows "2" plus a suffix, and limit 5 with count 7 is clamped to "0" and marked sold out.
		if (m_Product.exchangeLimit <= 0)
		{
			limitText = "制限なし";
		}
		else
		{
			int remain = m_Product.exchangeLimit - m_Product.exchangeCnt;
			if (remain <= 0)
			{
				remain = 0;
				is_soldout = true;
			}
			limitText = remain.ToString("N0") + "回";
			// Repeats the sold-out test on the raw counts. It gives the same result as remain <=
			// 0, so both paths agree.
			if (m_Product.exchangeCnt >= m_Product.exchangeLimit)
			{
				is_soldout = true;
			}
		}
		SetSoldOutToggle(is_soldout);
		SetLimitNum(limitText);
		// Reset before summing, because this component can be reused for another product.
		// Otherwise totals would accumulate across calls.
		needNum = 0;
		needNum2 = 0;
		foreach (uShopListAssetData need in m_Product.needList)
		{
			// Entries in category 11 are split by assetValue: 1 adds to needNum and 2 adds to
			// needNum2, and other values are ignored. All other categories add to needNum. For
			// example, needs (11,1,300) and (11,2,200) give 300 and 200.
			if (need.assetCategoryId == 11)
			{
				if (need.assetValue == 1)
				{
					needNum += need.assetNum;
				}
				else if (need.assetValue == 2)
				{
					needNum2 += need.assetNum;
				}
			}
			else
			{
				needNum += need.assetNum;
			}
		}
		// Needs needType to be set already. All four enum values have handlers, so any valid value
		// is found.
		needTypeDic[needType]();
		if (!m_isSet)
		{
			SetSingleAsset();
		}
		else
		{
			SetSetAsset();
		}
		// Uses Unity's object truthiness, so an unassigned or destroyed toggle is skipped instead
		// of throwing.
		if (toggleFullOrSmall)
		{
			toggleFullOrSmall.booleanValue = m_isSet;
		}
		m_limitHour = 0;
		uDataBaseUnityConstData dayConst = masterDataManager.Instance.DataBaseUnityConst.shopExchangeResetDaySeparateNum;
		if (dayConst != null)
		{
			int hour = 0;
			if (int.TryParse(dayConst.unityValue, out hour))
			{
				m_limitHour = hour;
			}
		}
		// resetStatus picks the close label. It is 0 with no closeTime for no expiry, 1 for a live
		// daily countdown, 2 for the first of next month, and 3 for the next weekly reset day.
		// Anything else, including 0 with a closeTime, shows the parsed closeTime.
		if (string.IsNullOrEmpty(m_Product.closeTime) && m_Product.resetStatus == 0)
		{
			LabelCloseTime.text = "期限なし";
		}
		else if (m_Product.resetStatus == 1)
		{
			isUpdateLimit = true;
			UpdateLimitTime();
		}
		else if (m_Product.resetStatus == 2)
		{
			// Truncating to day 1 before AddMonths(1) always yields the first of the following
			// month, and December rolls into January of the next year.
			DateTime nextMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1);
			LabelCloseTime.text = string.Empty + nextMonth.Year + "/" + nextMonth.Month + "/1 " + m_limitHour.ToString() + ":00まで";
		}
		else if (m_Product.resetStatus == 3)
		{
			// Days until the next weekly reset. The constant is read as a DayOfWeek number (Sunday
			// = 0) and falls back to 0 if missing or unparsable.
			int days = 0;
			uDataBaseUnityConstData weekConst = masterDataManager.Instance.DataBaseUnityConst.shopExchangeResetWeekSeparateNum;
			if (weekConst != null)
			{
				int weekDay = 0;
				if (int.TryParse(weekConst.unityValue, out weekDay))
				{
					days = weekDay;
				}
			}
			DateTime now = DateTime.Now;
			LogHelper.Log("dev_log @@@@@ _weekly : " + days);
			int dayOfWeek = (int)now.DayOfWeek;
			// Example with a reset day of 1: on day 0, days becomes 1. On day 3, days becomes 1 +
			// (6 - 3 + 1) = 5, landing on day 1 of the next week. On day 1 before m_limitHour it
			// is 0 (today). On day 1 at or after m_limitHour it becomes 7, one week ahead.
			if (dayOfWeek < days)
			{
				days -= dayOfWeek;
			}
			else if (dayOfWeek > days)
			{
				days += 6 - dayOfWeek + 1;
			}
			else if (now.Hour < m_limitHour)
			{
				days = 0;
			}
			else
			{
				days += 6 - days + 1;
			}
			LogHelper.Log("dev_log @@@@@ _weekly : " + days);
			TimeSpan span = new TimeSpan(days, 0, 0, 0);
			LogHelper.Log("dev_log @@@@@ span : " + span);
			LogHelper.Log("dev_log @@@@@ span - span.Days : " + span.Days);
			LogHelper.Log("dev_log @@@@@ span - span.Hours : " + span.Hours);
			LogHelper.Log("dev_log @@@@@ span - span.TotalDays : " + span.TotalDays);
			LogHelper.Log("dev_log @@@@@ span - span.TotalHours : " + span.TotalHours);
			// Only whole days are added, so the label shows the target date with m_limitHour. The
			// current time of day is ignored.
			now += span;
			LabelCloseTime.text = string.Empty + now.Year + "/" + now.Month + "/" + now.Day + " " + m_limitHour.ToString() + ":00まで";
		}
		else
		{
			DateTime dateTime = DateTime.Parse(m_Product.closeTime);
			// For conditionType 6 the deadline is relative to the player: account creation time
			// plus conditionValue seconds. For example, 86400 gives one day after creation.
			// Without user status or a creation time, the parsed closeTime is kept.
			if (m_Product.conditionType == 6)
			{
				uUserStatus userStatus = masterDataManager.Instance.UserStatus;
				if (userStatus != null && userStatus.playerInfo.createTime != null)
				{
					DateTime dateTime2 = DateTime.Parse(userStatus.playerInfo.createTime);
					dateTime = dateTime2.AddSeconds(m_Product.conditionValue);
				}
			}
			// Minutes are zero-padded to two digits; month, day and hour are not.
			LabelCloseTime.text = string.Empty + dateTime.Year + "/" + dateTime.Month + "/" + dateTime.Day + " " + dateTime.Hour + ":" + string.Format("{0:00}", dateTime.Minute) + "まで";
		}
		// Must come after listType is set, because NewMark picks its toggle by listType.
		NewMark = (m_Product.isNew == 1);
		LogHelper.Log("dev_log @@@@@ shopExchangeId = " + m_Product.shopExchangeId + " | isNew = " + m_Product.isNew);
		// Re-binding a row clears any pending tap state, so a new product can be opened
		// immediately.
		m_isClick = false;
		m_execCallback = null;
		SetNeedCrystalType();
	}

	/// <summary>
	/// Counts down to the next occurrence of m_limitHour. If that hour is still ahead today it uses
	/// today, otherwise tomorrow. For example, with a limit of 4 at 22:30:00 the target is 04:00
	/// the next day, and the label reads 05:30:00.
	/// </summary>
	private void UpdateLimitTime()
	{
		DateTime today = DateTime.Today;
		DateTime now = DateTime.Now;
		if (now.Hour < m_limitHour)
		{
			today = today.AddHours(m_limitHour);
		}
		else
		{
			today = today.AddDays(1.0);
			today = today.AddHours(m_limitHour);
		}
		TimeSpan timeSpan = today - DateTime.Now;
		// Only Hours, Minutes and Seconds are used. This works because the target is always less
		// than a day away, and the Max calls keep any negative part at 0.
		int val = Mathf.Max(0, timeSpan.Hours);
		int val2 = Mathf.Max(0, timeSpan.Minutes);
		int val3 = Mathf.Max(0, timeSpan.Seconds);
		LabelCloseTime.text = "あと " + string.Format("{0:D2}:{1:D2}:{2:D2}", val, val2, val3);
	}

	/// <summary>
	/// Single products use the first acquired asset. Both a null assetData and an unmapped category
	/// leave the row without title override or thumbnail.
	/// </summary>
	private void SetSingleAsset()
	{
		if (assetData != null && setDataDic.ContainsKey(assetCategoryId))
		{
			setDataDic[assetCategoryId](assetData);
		}
	}

	/// <summary>
	/// Item sets load their icon by the product's imgId rather than by asset category.
	/// </summary>
	private void SetSetAsset()
	{
		RsSingleton<RsAssetManager>.Instance.LoadItemSetIconAsync(m_Product.imgId, delegate(Texture2D x)
		{
			if (x != null)
			{
				SetTextureThumb(x);
				textureLoadEnd = true;
			}
		});
	}

	/// <summary>
	/// Shared by the three coin types. SetCoinNeed writes only for NORMAL or JOBAVATAR layouts, so
	/// a MARKET row shows no coin count.
	/// </summary>
	private void NeedCoinBase()
	{
		SetCoinNeed(needNum.ToString("N0"));
	}

	private void NeedGoldCoin()
	{
		NeedCoinBase();
		// The coin icons are chosen by index: 0, 1 and 2 for the three coin types, set on both the
		// normal and job/avatar toggles.
		coinToggleNormal.indexValue = 0;
		coinToggleJobAvatar.indexValue = 0;
	}

	private void NeedPlutinamCoin()
	{
		NeedCoinBase();
		coinToggleNormal.indexValue = 1;
		coinToggleJobAvatar.indexValue = 1;
	}

	private void NeedBlackCoin()
	{
		NeedCoinBase();
		coinToggleNormal.indexValue = 2;
		coinToggleJobAvatar.indexValue = 2;
	}

	/// <summary>
	/// needNum goes to the first crystal labels and needNum2 to the second. The market labels may
	/// be unassigned in some prefabs, hence the null checks.
	/// </summary>
	private void NeedCrystal()
	{
		LabelCrystalNeed.text = needNum.ToString("N0");
		LabelFreeCrystalNeed.text = needNum2.ToString("N0");
		if (LabelMarketOrRedCrystal != null)
		{
			LabelMarketOrRedCrystal.text = needNum.ToString("N0");
		}
		if (LabelMarketOrBlueCrystal != null)
		{
			LabelMarketOrBlueCrystal.text = needNum2.ToString("N0");
		}
		if (LabelMarketRedCrystal != null)
		{
			LabelMarketRedCrystal.text = needNum.ToString("N0");
		}
		if (LabelMarketBlueCrystal != null)
		{
			LabelMarketBlueCrystal.text = needNum2.ToString("N0");
		}
	}

	private void SetChatStamp(uShopListAssetData _assetData)
	{
	}

	/// <summary>
	/// Replaces the product title with the ability's title before loading its icon. An unknown
	/// ability id keeps the product title and loads nothing.
	/// </summary>
	private void SetAbility(uShopListAssetData _assetData)
	{
		AbilityData abilityData = masterDataManager.Instance.GetAbilityData(_assetData.assetValue);
		if (abilityData != null)
		{
			SetTitleName(abilityData.AbilityTitle);
			RsSingleton<RsAssetManager>.Instance.LoadAbilityIconAsync(abilityData.AbilityId, delegate(Texture2D x)
			{
				if (x != null)
				{
					SetTextureThumb(x);
					textureLoadEnd = true;
				}
			});
		}
	}

	/// <summary>
	/// itemData is only looked up as an existence check. The title is built from assetNum, and the
	/// icon is a fixed deck-cost image.
	/// </summary>
	private void SetDeckCost(uShopListAssetData _assetData)
	{
		ItemData itemData = masterDataManager.Instance.GetItemData(_assetData.assetValue);
		if (itemData != null)
		{
			SetTitleName("振り分けコスト+" + _assetData.assetNum);
			RsSingleton<RsAssetManager>.Instance.LoadDeckCostAddIconAsync(delegate(Texture2D x)
			{
				if (x != null)
				{
					SetTextureThumb(x);
					textureLoadEnd = true;
				}
			});
		}
	}

	/// <summary>
	/// Same pattern as SetDeckCost: the item lookup gates the update, and the title shows assetNum
	/// after a fixed prefix.
	/// </summary>
	private void SetCardLimit(uShopListAssetData _assetData)
	{
		ItemData itemData = masterDataManager.Instance.GetItemData(_assetData.assetValue);
		if (itemData != null)
		{
			SetTitleName("武具所持数+" + _assetData.assetNum);
			RsSingleton<RsAssetManager>.Instance.LoadCardNumAddIconAsync(delegate(Texture2D x)
			{
				if (x != null)
				{
					SetTextureThumb(x);
					textureLoadEnd = true;
				}
			});
		}
	}

	private void SetCard(uShopListAssetData _assetData)
	{
		CardData cardData = masterDataManager.Instance.GetCardData(_assetData.assetValue);
		if (cardData != null)
		{
			SetTitleName(cardData.Name);
			// GetUITexture returns ThumbNormal for CARD. The final true argument is passed to the
			// asset manager unchanged.
			RsSingleton<RsAssetManager>.Instance.LoadCardIconAsync(cardData.CardId, GetUITexture(), delegate(Texture2D x)
			{
				if (x != null)
				{
					SetTextureThumb(x);
					textureLoadEnd = true;
				}
			}, true);
		}
	}

	private void SetAvater(uShopListAssetData _assetData)
	{
		JobAvatarData jobAvatarData = masterDataManager.Instance.GetJobAvatarData(_assetData.assetValue);
		if (jobAvatarData != null)
		{
			SetTitleName(jobAvatarData.JobAvatarTitle);
			LogHelper.Log("dev_log @@@@@ 1 m_Product.shopExchangeId : " + m_Product.shopExchangeId);
			// Avatars load a Material keyed by the shop exchange id, not a texture, so
			// SetMaterialThumb applies it instead of SetTextureThumb.
			RsSingleton<RsAssetManager>.Instance.LoadExchangeBannerMaterial(m_Product.shopExchangeId, delegate(Material x)
			{
				if (x != null)
				{
					SetMaterialThumb(x);
					textureLoadEnd = true;
				}
			});
		}
	}

	private void SetJob(uShopListAssetData _assetData)
	{
		JobData jobData = masterDataManager.Instance.GetJobData(_assetData.assetValue);
		if (jobData != null)
		{
			SetTitleName(jobData.JobName);
			LogHelper.Log("dev_log @@@@@ 2 m_Product.shopExchangeId : " + m_Product.shopExchangeId);
			// Writes ThumbNormal directly and does not route through SetTextureThumb, which would
			// pick ThumbJobAvatar for the JOB category.
			RsSingleton<RsAssetManager>.Instance.LoadExchangeJobImageAsync(jobData.JobId, delegate(Texture2D x)
			{
				if (x != null)
				{
					ThumbNormal.mainTexture = x;
					textureLoadEnd = true;
				}
			});
		}
	}

	private void SetItem(uShopListAssetData _assetData)
	{
		ItemData itemData = masterDataManager.Instance.GetItemData(_assetData.assetValue);
		if (itemData != null)
		{
			string title = itemData.ItemTitle;
			// The count suffix is added only for more than one. A quantity of 1 shows the plain
			// item title.
			if (_assetData.assetNum > 1)
			{
				title = title + "x" + _assetData.assetNum;
			}
			SetTitleName(title);
			RsSingleton<RsAssetManager>.Instance.LoadItemIconAsync(itemData.ItemId, delegate(Texture2D x)
			{
				if (x != null)
				{
					SetTextureThumb(x);
					textureLoadEnd = true;
				}
			});
		}
	}

	private void SetCrystal(uShopListAssetData _assetData)
	{
		// No master-data lookup here: assetValue is passed straight to the icon loader, and the
		// title stays as the product title.
		RsSingleton<RsAssetManager>.Instance.LoadCristalIconAsync(_assetData.assetValue, delegate(Texture2D x)
		{
			if (x != null)
			{
				SetTextureThumb(x);
				textureLoadEnd = true;
			}
		});
	}

	/// <summary>
	/// JOB and AVATAR use the job/avatar thumbnail; every other category, including unlisted ones,
	/// uses the normal thumbnail.
	/// </summary>
	private UITexture GetUITexture()
	{
		switch (assetCategoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
		case masterDataManager.eAssetCategory.ITEM:
		case masterDataManager.eAssetCategory.CARD_LIMIT:
		case masterDataManager.eAssetCategory.ABILITY:
		case masterDataManager.eAssetCategory.CHAT_STAMP:
		case masterDataManager.eAssetCategory.DECK_COST:
		default:
			return ThumbNormal;
		case masterDataManager.eAssetCategory.JOB:
		case masterDataManager.eAssetCategory.AVATAR:
			return ThumbJobAvatar;
		}
	}

	/// <summary>
	/// Runs from load callbacks, so it reads assetCategoryId and listType at callback time. For
	/// non-job categories the MARKET layout draws into ThumbMarket and the others into ThumbNormal.
	/// </summary>
	private void SetTextureThumb(Texture2D Tex)
	{
		switch (assetCategoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
		case masterDataManager.eAssetCategory.ITEM:
		case masterDataManager.eAssetCategory.CARD_LIMIT:
		case masterDataManager.eAssetCategory.ABILITY:
		case masterDataManager.eAssetCategory.CHAT_STAMP:
		case masterDataManager.eAssetCategory.DECK_COST:
		default:
			if (listType == TOGGLE_LIST_TYPE.MARKET)
			{
				ThumbMarket.mainTexture = Tex;
			}
			else
			{
				ThumbNormal.mainTexture = Tex;
			}
			break;
		case masterDataManager.eAssetCategory.JOB:
		case masterDataManager.eAssetCategory.AVATAR:
			ThumbJobAvatar.mainTexture = Tex;
			break;
		}
	}

	/// <summary>
	/// The category-specific thumbnail gets the material. ThumbMarket also gets it whenever it is
	/// assigned, whatever the layout.
	/// </summary>
	private void SetMaterialThumb(Material Mat)
	{
		switch (assetCategoryId)
		{
		case masterDataManager.eAssetCategory.CARD:
		case masterDataManager.eAssetCategory.ITEM:
		case masterDataManager.eAssetCategory.CARD_LIMIT:
		case masterDataManager.eAssetCategory.ABILITY:
		case masterDataManager.eAssetCategory.CHAT_STAMP:
		case masterDataManager.eAssetCategory.DECK_COST:
		default:
			ThumbNormal.material = Mat;
			break;
		case masterDataManager.eAssetCategory.JOB:
		case masterDataManager.eAssetCategory.AVATAR:
			ThumbJobAvatar.material = Mat;
			break;
		}
		if (ThumbMarket != null)
		{
			ThumbMarket.material = Mat;
		}
	}

	/// <summary>
	/// The early return drops taps while a dialog or request is pending. m_execCallback is armed
	/// before anything opens, so the single-asset dialogs can release the guard when they close.
	/// </summary>
	public void OnClick_Detail()
	{
		if (m_isClick)
		{
			return;
		}
		m_isClick = true;
		m_execCallback = delegate
		{
			m_isClick = false;
		};
		// For new products the flag is cleared on the server first, and the dialog opens only in
		// the success callback. The failure callback only releases the tap guard.
		if (m_Product.isNew == 1)
		{
			APIRequestShopDeleteNewFlag aPIRequestShopDeleteNewFlag = new APIRequestShopDeleteNewFlag();
			aPIRequestShopDeleteNewFlag.shopExchangeId = string.Empty + m_Product.shopExchangeId;
			APIAgent.Instance.AccessHidden(aPIRequestShopDeleteNewFlag, delegate(APIResponseShopDeleteNewFlag res)
			{
				// The local product and this row's mark are updated first. Then the matching entry
				// in the cached list is updated: the black-market set for crystal costs, or the
				// exchange shop list for coin costs.
				m_Product.isNew = 0;
				NewMark = (m_Product.isNew == 1);
				if (needType == ExchangeNeedType.CRYSTAL)
				{
					uShopListData blackMarketSet = RsSingleton<UISupporter>.Instance.BlackMarketSet;
					blackMarketSet.productList.Find(delegate(uShopListProductList x)
					{
						return x.shopExchangeId == m_Product.shopExchangeId;
					}).isNew = 0;
				}
				else if (needType == ExchangeNeedType.GOLD_COIN || needType == ExchangeNeedType.PLUTINAM_COIN || needType == ExchangeNeedType.BLACK_COIN)
				{
					uShopListData shopListDataExchange = masterDataManager.Instance.GetShopListDataExchange();
					shopListDataExchange.productList.Find(delegate(uShopListProductList x)
					{
						return x.shopExchangeId == m_Product.shopExchangeId;
					}).isNew = 0;
				}
				// The product is stored on the shared shop work state before any dialog opens.
				masterDataManager.shopWork.ProductList = m_Product;
				if (m_isSet)
				{
					// The set dialog's close handler clears the tap guard itself instead of using
					// m_execCallback. It is marked as not returning back and receives this row's
					// Callback.
					UIDialogExchangeDetailItemSetNew uIDialogExchangeDetailItemSetNew = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew>("Exchange/UIDialogExchangeDetailItemSetNew", true, delegate
					{
						m_isClick = false;
						m_execCallback = null;
					});
					uIDialogExchangeDetailItemSetNew.ShopExchangeData = m_Product;
					uIDialogExchangeDetailItemSetNew.IsBack = false;
					uIDialogExchangeDetailItemSetNew.Callback = Callback;
				}
				else if (onClickDic.ContainsKey(assetCategoryId))
				{
					onClickDic[assetCategoryId]();
				}
			}, delegate
			{
				m_isClick = false;
				m_execCallback = null;
			});
		}
		else
		{
			masterDataManager.shopWork.ProductList = m_Product;
			if (m_isSet)
			{
				UIDialogExchangeDetailItemSetNew uIDialogExchangeDetailItemSetNew2 = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew>("Exchange/UIDialogExchangeDetailItemSetNew", true, delegate
				{
					m_isClick = false;
					m_execCallback = null;
				});
				uIDialogExchangeDetailItemSetNew2.ShopExchangeData = m_Product;
				uIDialogExchangeDetailItemSetNew2.IsBack = false;
				uIDialogExchangeDetailItemSetNew2.Callback = Callback;
			}
			else if (onClickDic.ContainsKey(assetCategoryId))
			{
				onClickDic[assetCategoryId]();
			}
		}
	}

	/// <summary>
	/// Each single-asset dialog gets a close handler that runs and then nulls m_execCallback, which
	/// re-enables taps on this row. The dialogs receive the need type, and some also get the
	/// product directly, before their SetView.
	/// </summary>
	private void OnClickJOB()
	{
		UIDialogExchangeDetailJob uIDialogExchangeDetailJob = RsGUIManager.ReqDialog<UIDialogExchangeDetailJob>("Exchange/UIDialogExchangeDetailJob", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailJob.NeedType = needType;
		uIDialogExchangeDetailJob.Product = m_Product;
		uIDialogExchangeDetailJob.SetView();
	}

	private void OnClickAvatar()
	{
		UIDialogExchangeDetailAvatar uIDialogExchangeDetailAvatar = RsGUIManager.ReqDialog<UIDialogExchangeDetailAvatar>("Exchange/UIDialogExchangeDetailAvatar", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailAvatar.NeedType = needType;
		uIDialogExchangeDetailAvatar.SetView();
	}

	private void OnClickCard()
	{
		UIDialogExchangeDetailCard uIDialogExchangeDetailCard = RsGUIManager.ReqDialog<UIDialogExchangeDetailCard>("Exchange/UIDialogExchangeDetailCard", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailCard.NeedType = needType;
		uIDialogExchangeDetailCard.SetView();
	}

	private void OnClickAbility()
	{
		UIDialogExchangeDetailAbility uIDialogExchangeDetailAbility = RsGUIManager.ReqDialog<UIDialogExchangeDetailAbility>("Exchange/UIDialogExchangeDetailAbility", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailAbility.NeedType = needType;
		uIDialogExchangeDetailAbility.SetView();
	}

	private void OnClickItem()
	{
		UIDialogExchangeDetailItem uIDialogExchangeDetailItem = RsGUIManager.ReqDialog<UIDialogExchangeDetailItem>("Exchange/UIDialogExchangeDetailItem", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailItem.NeedType = needType;
		uIDialogExchangeDetailItem.SetView();
	}

	/// <summary>
	/// No handler body: clicking a chat-stamp product has only the side effects done before
	/// dispatch, and the tap guard stays set until SetView runs again.
	/// </summary>
	private void OnClickChatStamp()
	{
	}

	private void OnClickDeckCost()
	{
		UIDialogExchangeDetailDeckCost uIDialogExchangeDetailDeckCost = RsGUIManager.ReqDialog<UIDialogExchangeDetailDeckCost>("Exchange/UIDialogExchangeDetailDeckCost", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailDeckCost.NeedType = needType;
		uIDialogExchangeDetailDeckCost.SetView();
	}

	private void OnClickCardLimit()
	{
		UIDialogExchangeDetailCardNum uIDialogExchangeDetailCardNum = RsGUIManager.ReqDialog<UIDialogExchangeDetailCardNum>("Exchange/UIDialogExchangeDetailCardNum", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailCardNum.NeedType = needType;
		uIDialogExchangeDetailCardNum.SetView();
	}

	private void OnClickCrystal()
	{
		UIDialogExchangeDetailCrystal uIDialogExchangeDetailCrystal = RsGUIManager.ReqDialog<UIDialogExchangeDetailCrystal>("Exchange/UIDialogExchangeDetailCrystal", true, delegate
		{
			if (m_execCallback != null)
			{
				m_execCallback();
				m_execCallback = null;
			}
		});
		uIDialogExchangeDetailCrystal.NeedType = needType;
		uIDialogExchangeDetailCrystal.ShopExchangeData = m_Product;
		uIDialogExchangeDetailCrystal.SetView();
	}

	/// <summary>
	/// Reads and writes the new-mark toggle for the current layout only. Changing listType
	/// afterwards points it at a different toggle.
	/// </summary>
	public bool NewMark
	{
		get
		{
			return toggleNewMarkList[(int)listType].booleanValue;
		}
		set
		{
			toggleNewMarkList[(int)listType].booleanValue = value;
		}
	}

	public void OnClick_Item()
	{
	}

	/// <summary>
	/// The JOBAVATAR layout has no title label wired here, so titles for it are ignored.
	/// </summary>
	public void SetTitleName(string Text)
	{
		switch (ListType)
		{
		case TOGGLE_LIST_TYPE.MARKET:
			LabelTitleNameMarket.text = Text;
			UISupporter.SetToggleLabel(toggleTitleNameMarket, Text);
			break;
		case TOGGLE_LIST_TYPE.NORMAL:
			LabelTitleNameNormal.text = Text;
			UISupporter.SetToggleLabel(toggleTitleNameNormal, Text);
			break;
		case TOGGLE_LIST_TYPE.JOBAVATAR:
			break;
		}
	}

	public void SetLimitNum(string Text)
	{
		switch (ListType)
		{
		case TOGGLE_LIST_TYPE.MARKET:
		{
			// The bracketed codes are NGUI colour markup that tint only the count. The market text
			// goes to whichever of the three limit labels are assigned.
			string limitText = "あと[ffe400]" + Text + "[-]購入できます";
			if (LabelLimitMarket_RedOnly != null)
			{
				LabelLimitMarket_RedOnly.text = limitText;
			}
			if (LabelLimitMarket_BlueOnly != null)
			{
				LabelLimitMarket_BlueOnly.text = limitText;
			}
			if (LabelLimitMarket_RedOrBlue != null)
			{
				LabelLimitMarket_RedOrBlue.text = limitText;
			}
			break;
		}
		case TOGGLE_LIST_TYPE.NORMAL:
		{
			LabelLimitNormal.text = "[ffe400]" + Text + "[-]";
			break;
		}
		case TOGGLE_LIST_TYPE.JOBAVATAR:
		{
			LabelLimitJobAvatar.text = "[ffe400]" + Text + "[-]";
			break;
		}
		}
	}

	/// <summary>
	/// MARKET rows show their cost through the crystal labels in NeedCrystal, so coin text is
	/// ignored for them.
	/// </summary>
	public void SetCoinNeed(string Text)
	{
		switch (ListType)
		{
		case TOGGLE_LIST_TYPE.MARKET:
			break;
		case TOGGLE_LIST_TYPE.NORMAL:
			LabelCoinNeedNormal.text = Text;
			break;
		case TOGGLE_LIST_TYPE.JOBAVATAR:
			LabelCoinNeedJobAvatar.text = Text;
			break;
		}
	}

	/// <summary>
	/// Only labels and sprites that are currently active are toggled, so elements hidden by the
	/// layout stay hidden. The grayscale shader and the hiding of the close time and title are
	/// applied only when sold out.
	/// </summary>
	private void SetSoldOutToggle(bool _is)
	{
		switch (ListType)
		{
		case TOGGLE_LIST_TYPE.MARKET:
			if (toggleMarketGray != null)
			{
				toggleMarketGray.booleanValue = _is;
			}
			if (toggleMarketSoldOut != null)
			{
				toggleMarketSoldOut.booleanValue = _is;
			}
			if (LabelLimitMarket_RedOnly != null && LabelLimitMarket_RedOnly.gameObject.activeSelf)
			{
				LabelLimitMarket_RedOnly.gameObject.SetActive(!_is);
			}
			if (LabelLimitMarket_BlueOnly != null && LabelLimitMarket_BlueOnly.gameObject.activeSelf)
			{
				LabelLimitMarket_BlueOnly.gameObject.SetActive(!_is);
			}
			if (LabelLimitMarket_RedOrBlue != null && LabelLimitMarket_RedOrBlue.gameObject.activeSelf)
			{
				LabelLimitMarket_RedOrBlue.gameObject.SetActive(!_is);
			}
			if (redCrystalSpr != null && redCrystalSpr.gameObject.activeSelf)
			{
				redCrystalSpr.SetBooleanValue(!_is);
			}
			if (blueCrystalSpr != null && blueCrystalSpr.gameObject.activeSelf)
			{
				blueCrystalSpr.SetBooleanValue(!_is);
			}
			if (redCrystalSprOnly != null && redCrystalSprOnly.gameObject.activeSelf)
			{
				redCrystalSprOnly.SetBooleanValue(!_is);
			}
			if (blueCrystalSprOnly != null && blueCrystalSprOnly.gameObject.activeSelf)
			{
				blueCrystalSprOnly.SetBooleanValue(!_is);
			}
			if (_is)
			{
				ThumbMarket.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				closeTimeWidget.gameObject.SetActive(false);
				toggleTitleNameMarket.SetBooleanValue(false);
			}
			break;
		case TOGGLE_LIST_TYPE.NORMAL:
			if (toggleNormalSoldOut != null)
			{
				// Inverted relative to the panel toggles: this toggle is true while the item is
				// still available.
				toggleNormalSoldOut.booleanValue = (!_is);
			}
			if (toggleGoldPanelSoldOut != null)
			{
				toggleGoldPanelSoldOut.booleanValue = _is;
			}
			if (togglePlatinumPanelSoldOut != null)
			{
				togglePlatinumPanelSoldOut.booleanValue = _is;
			}
			if (_is)
			{
				ThumbNormal.shader = masterDataManager.Instance.ShaderRef(masterDataManager.ShaderType.GrayScale);
				toggleTitleNameNormal.SetBooleanValue(false);
			}
			break;
		case TOGGLE_LIST_TYPE.JOBAVATAR:
			break;
		}
	}

	/// <summary>
	/// Picks the crystal cost layout index: 1 when only needNum is nonzero, 2 when only needNum2 is
	/// nonzero, and 0 when both are nonzero or both are zero. For example, 300 and 0 gives 1, while
	/// 300 and 200 gives 0.
	/// </summary>
	private void SetNeedCrystalType()
	{
		int indexValue = 0;
		if (needNum > 0)
		{
			if (needNum2 == 0)
			{
				indexValue = 1;
			}
		}
		else if (needNum2 > 0)
		{
			indexValue = 2;
		}
		if (toggleMarketUseCrystal != null)
		{
			toggleMarketUseCrystal.indexValue = indexValue;
		}
	}
}
