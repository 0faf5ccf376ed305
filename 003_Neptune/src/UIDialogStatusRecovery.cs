/*
 * Drives a modal dialog that lets the player refill AP, BP or GBP by spending a red crystal, a
 * blue crystal or an elixir item. A caller first picks a mode with Boot, BootQuest or
 * BootQuestTop, which only store the point type, the before status and the callbacks. The
 * inherited Init coroutine then fetches shop and banner data, fills the gauges, labels and item
 * rows, and fades the canvas in. Each use button opens a yes/no message, hides the widget and
 * posts a recovery request batch, and the reply leads through the success path to
 * OnClick_RecoveryDelegate. The static DialogMsg and the lazily found Instance are shared by every
 * instance of the class.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/*===========================================================================*/
/*!
 * @brief	UIDialogStatusRecoveryクラス
 */
/*===========================================================================*/
public class UIDialogStatusRecovery : UIDialog
{
	// 回復状態種別
	public enum RECOVERY_STATUS_TYPE
	{
		/// <summary>
		/// Any value other than AP or BP, NONE included, falls into the GBP branches of Init,
		/// co_ResetStatus and the use-button handlers.
		/// </summary>
		NONE = 0,
		AP,		// スタミナ
		BP,		// バトルポイント
		GBP		// ギルド戦BP(ステミナ)
	};

	// 使用アイテム種別
	public enum USE_ITEM_TYPE
	{
		/// <summary>
		/// SetItemParam does nothing for NONE, since it matches none of its branches.
		/// </summary>
		NONE = 0,
		RED_CRYSTAL,	// レッドクリスタル
		BLUE_CRYSTAL,	// ブルークリスタル
		LIFEELIXIR,		// ライフエリクサー
		BATTLEELIXIR,	// バトルエリクサー
	};

	// 回復状態フラグ
	private RECOVERY_STATUS_TYPE	m_statusType;

	// 使用状態フラグ
	private USE_ITEM_TYPE			m_useType;

	// ウィジェット
	[SerializeField] private	UITransition		widgetWrap;
	/// <summary>
	/// Init sets index 0 in AP mode and index 1 in BP and GBP modes.
	/// </summary>
	[SerializeField] private	UICompositeToggle	statusToggle;		// 状態切り替えトグル
	[SerializeField] private	UICompositeToggle	redCrystalToggle;	// レッドクリスタルトグル
	[SerializeField] private	UICompositeToggle	blueCrystalToggle;	// ブルークリスタルトグル
	[SerializeField] private	UICompositeToggle	elixirToggle;		// エリクサートグル
	[SerializeField] private	UILabel				labelTitle;
	[SerializeField] private	UILabel				labelNotes;
	[SerializeField] private	UILabel				labelAPNum;			// スタミナ(数値表示)
	/// <summary>
	/// SetAP sets this to m_preAP divided by m_maxAP as floats, so 30 of 120 gives 0.25.
	/// </summary>
	[SerializeField] public		UIProgressBar		progressBarAP;		// スタミナバー
	[SerializeField] private	UILabel				labelBPNum;			// バトルポイント(数値表示)
	[SerializeField] public		UIProgressBar		progressBarBP;		// バトルポイントバー
	[SerializeField] private	UITexture			thumbUseRedCrystal;	// レッドクリスタルサムネ
	[SerializeField] private	UITexture			thumbUseBlueCrystal;// ブルークリスタルサムネ
	[SerializeField] private	UILabel				labelBeforeRedCrystal;	// レッドクリスタル所持数
	[SerializeField] private	UILabel				labelBeforeBlueCrystal;	// ブルークリスタル所持数
	/// <summary>
	/// SetItemParam sets this false when the count is zero or less and true otherwise, the reverse
	/// of redCrystalToggle.
	/// </summary>
	[SerializeField] private	UICompositeToggle	Toggle_BeforeRedCrystal;// レッドクリスタル所持数(色切り替え)
	[SerializeField] private	UICompositeToggle	Toggle_BeforeBlueCrystal;// ブルークリスタル所持数(色切り替え)
	[SerializeField] private	UICompositeToggle	toggleElixirType;	// エリクサー種別切り替え
	[SerializeField] private	UICompositeToggle	toggleElixirIcon;	// エリクサーアイコン切り替え
	[SerializeField] private	UITexture			thumbElixir;		// エリクサーサムネ
	[SerializeField] private	UILabel				labelBeforeElixir;	// エリクサー所持数
	[SerializeField] private	UICompositeToggle	Toggle_BeforeElixir;// エリクサー所持数(色切り替え)
	[SerializeField] private	UILabel				labelElixirApBp;	// エリクサー使用時のアンダーテキスト(AP回復する/BP回復する)
	[SerializeField] private	UILabel				labelRedCrystalApBp;
	[SerializeField] private	UILabel				labelBlueCrystalApBp;
	[SerializeField] private	UICanvasWidgetBase	canvas;
	/// <summary>
	/// Init hides this only in AP mode, and only when a rest callback was passed.
	/// </summary>
	[SerializeField]			GameObject			BgBackBUtton;		//クエストセレクトから起動した時はバックボタンを非表示にする
	[SerializeField] private	UICompositeToggle	Toggle_Footer;		// バナート切り替え
	[SerializeField] private	UICompositeToggle	toggleSaleBanner;	// セールバナートグルをクリスタルの有無で決定する.
	[SerializeField] private	UIPanel				backButtonPanel;
	/// <summary>
	/// Assigned only in the AP branch of Init, so the quest-type back-button switch later in Init
	/// runs only when this was created.
	/// </summary>
	private UIPartsCommonBack						commonBack;
	[SerializeField] private	UIButtonTween		exitMineButton;
	[SerializeField] private  	UITexture			Texture_SubBanner;	// サブバナー
	[SerializeField] private	UICompositeToggle	Toggle_RaidStatus;
	public						UIBadge				badgeFreeBpRaidbossCnt;	//!< フリーBP使用可能レイドボス数
	/// <summary>
	/// When true, OnSuccess_API_ItemRecovery_UseBack skips the message and the animation, hides the
	/// barrier, runs both callbacks and sets this back to false.
	/// </summary>
	public bool IsHiddenComplete;	// Hiddenが終了したらtrue

	private uUserStatusData	m_beforeUserStatus;	// ユーザステータス
	private System.Action	m_callbackFst;		// 戻るボタンコールバック
	private System.Action	m_callback;			// 回復ボタンコールバック
	private System.Action	m_callbackNoBack;	// しばらく休むボタンコールバック

	/// <summary>
	/// Filled from the _is_enough arguments; when true Init shows the shortage title and prompt,
	/// when false it empties both labels.
	/// </summary>
	private bool			m_pointNotEnoughFlg;// 不足フラグ

	//　APが回復するエフェクト
	private int				m_preAP;
	/// <summary>
	/// Together with m_preAP this sets the AP gauge; m_preAP is also the running value that the
	/// count-up animation increments.
	/// </summary>
	private int				m_maxAP;
	/// <summary>
	/// The AP success path sets this to m_maxAP, so co_StartUIAnimation targets the smaller of
	/// m_preAP + m_maxAP and m_maxAP, which is m_maxAP whenever m_preAP is zero or more.
	/// </summary>
	private int				m_apRecoveryVal;
	/// <summary>
	/// While true, OnUpdate calls OnUpdateRecoveryAP every frame; SetAPRecovery sets it, and it is
	/// cleared when the step count reaches zero and at the end of Init.
	/// </summary>
	private bool			m_isAPRecovery;
    private int             m_apRecoveryMax;
	/// <summary>
	/// Remaining count-up steps; SetAPRecovery sets it to target minus current AP, e.g. 120 - 30 =
	/// 90.
	/// </summary>
	private int				m_apRecoveryCnt;
	private int				m_apRecoveryIdx;
	/// <summary>
	/// Accumulated frame time. A step fires once it reaches 0.01 seconds and it is then reset to
	/// zero rather than reduced, so at most one step happens per frame.
	/// </summary>
	private float			m_timeInterval;

	//　BPが回復するエフェクト
	private int				m_preBP;
	private int				m_maxBP;

	// 少年ジョーバナー
	uShopListProductList	m_Product;
	/// <summary>
	/// Keeps -1 unless Init parses the SPECIAL_SHOP_BANNER message; cbSuccessForShopList matches
	/// only products with a nonzero id equal to it.
	/// </summary>
	private int             m_shopExchangeId = -1;
	/// <summary>
	/// Set true when either shop-list callback finishes; Init and co_ReloadItemList poll it each
	/// frame before they continue.
	/// </summary>
	public bool				IsBoot = false;

	// 回復アイテム
	private bool			m_isEmptyRedCrystal;// レッドクリスタル
	private bool			m_isEmptyBlueCrystal;// ブルークリスタル
	/// <summary>
	/// SetItemParam sets the red and elixir empty flags when the held count is zero or less, and
	/// co_ResetStatus clears both before each refill.
	/// </summary>
	private bool			m_isEmptyElixir;	// エリクサー
	private string			m_itemName;
	/// <summary>
	/// Filled from TutorialManager in SetItemParam when AP is below max and no life elixir is held;
	/// Init clears both tutorial flags before co_ResetStatus runs.
	/// </summary>
	private bool			m_isApSubTutorial;	// AP不足時挿入チュートリアル
	private bool			m_isBpSubTutorial;	// BP不足時挿入チュートリアル
	/// <summary>
	/// Returns the cached static instance and searches the scene with FindObjectOfType while it is
	/// null, so it returns null when no such dialog is in the scene.
	/// </summary>
	public static UIDialogStatusRecovery Instance
	{
		get
		{
			if(instance == null)
			{
				instance = (UIDialogStatusRecovery)GameObject.FindObjectOfType(typeof(UIDialogStatusRecovery));
			}
			return instance;
		}
	}
	/// <summary>
	/// Guards banner clicks: it starts true so clicks are ignored until OnShown clears it, is set
	/// true while a banner action runs, and is cleared by that action's callbacks.
	/// </summary>
	private bool m_isClick = true;
	private string m_tweenId;
	private Hashtable m_hash;
	/// <summary>
	/// True only through BootQuest; it gates the quest-type back-button override in Init and the
	/// rest callback in OnClick_HomeButton.
	/// </summary>
	private bool m_isFromQuest;
	private bool m_isBootFromQuestList;
	private static UIDialogStatusRecovery instance = null;
	private uShopListProductList m_productList;
	/// <summary>
	/// Only Boot can set this; when true, OnClick_RecoveryDelegate runs the callback but keeps this
	/// dialog open.
	/// </summary>
	private bool isLeaveDialog;
	[HideInInspector]
	public bool isShowEventTop;

	// ダイアログ(スタック防止)
	static	UIDialogMsg	DialogMsg = null;

	/**. レイドリストに遷移中
	*/
	private bool	isRaid = false;
	/**. 通常回復BPにより起動
	@param _is_enough	足りないかチェック
	@param _callback	OKボタンコールバック
	*/
	public void Boot( bool _is_enough = true
					, System.Action _callback = null
					, bool _isLeaveDialog = false)
	{
		// Always uses BP mode and takes the current player info as the before status. It clears
		// the first and rest callbacks, so after a recovery only _callback runs.
		LogHelper.Log("StatusRecovery Boot");

		m_statusType		= RECOVERY_STATUS_TYPE.BP;
		m_beforeUserStatus	= masterDataManager.Instance.UserStatus.playerInfo;
		m_pointNotEnoughFlg	= _is_enough;
		m_callbackFst		= null;
		m_callback			= _callback;
		m_callbackNoBack	= null;
		m_isFromQuest = false;
		m_isBootFromQuestList = false;
		isLeaveDialog = _isLeaveDialog;
	}
	/**. クエスト以下から起動
	@param _type			BP/AP/GBPで起動
	@param _before_status	前ステータス
	@param _is_enough		足りないかチェック
	@param _callback_fst	実行コールバック
	@param _callback		OKボタンコールバック
	@param _callback_no		しばらく休むボタンコールバック
	@param isBootFromQuestList クエスト一覧から起動するか
	*/
	public void BootQuest(	RECOVERY_STATUS_TYPE	_type
							, uUserStatusData		_before_status					// ステータス情報は_beforeではなくウインドウ生成前でよい
							, bool					_is_enough = true
							, System.Action			_callback_fst	= null
							, System.Action			_callback		= null
							, System.Action			_callback_no	= null
							, bool                  isBootFromQuestList = false )
	{

		// Marks the dialog as launched from a quest, which lets Init swap the back button by quest
		// type and lets the home button run _callback_no.
		LogHelper.Log("StatusRecovery BootQuest _type:" + _type + ", isBootFromQuestList = " + isBootFromQuestList);

		m_statusType		= _type;
		m_beforeUserStatus	= _before_status;
		m_pointNotEnoughFlg	= _is_enough;
		m_callbackFst		= _callback_fst;
		m_callback			= _callback;
		m_callbackNoBack	= _callback_no;
		m_isFromQuest = true;
		m_isBootFromQuestList = isBootFromQuestList;
		isLeaveDialog = false;
	}

	public void BootQuestTop(	RECOVERY_STATUS_TYPE	_type
		, uUserStatusData		_before_status					// ステータス情報は_beforeではなくウインドウ生成前でよい
		, bool					_is_enough = true
		, System.Action			_callback_fst	= null
		, System.Action			_callback		= null
		, System.Action			_callback_no	= null
		, bool                  isBootFromQuestList = true )
	{

		// Same as BootQuest except that m_isFromQuest is false, which turns off the quest-type
		// override and the home-button rest callback. isBootFromQuestList defaults to true, which
		// in AP mode without a rest callback picks the EVENT or QUEST_TOP back category.
		m_statusType		= _type;
		m_beforeUserStatus	= _before_status;
		m_pointNotEnoughFlg	= _is_enough;
		m_callbackFst		= _callback_fst;
		m_callback			= _callback;
		m_callbackNoBack	= _callback_no;
		m_isFromQuest = false;
		m_isBootFromQuestList = isBootFromQuestList;
		isLeaveDialog = false;
	}

	/**. トップバナーチェック
	*/
	private Coroutine CheckBannerType()
	{
		// Sends a shop list request and a system banner request as one hidden batch; whichever
		// callback runs sets IsBoot, which Init waits on after yielding this coroutine.
		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestShopList shopRequest = new APIRequestShopList();
		shopRequest.shopType = 2;
		List<System.Object> shopIdList = new List<System.Object>();
		shopIdList.Add(9);
		shopIdList.Add(3);
		shopRequest.shopIdList = shopIdList;
		requestList.Add(shopRequest);

		APIRequestSystemBannerList banRequest = new APIRequestSystemBannerList();
		// Filters banners by the AP_BP_STOCK place bit. Neither callback reads its argument: the
		// success path reads masterDataManager's banner list and exchange shop data instead.
		banRequest.displayPlaceBit = (int)eDisplayPriorityEnum.AP_BP_STOCK;
		requestList.Add(banRequest);

		return APIAgent.Instance.AccessHidden( requestList
			, (uShopList res) =>
			{
				cbSuccessForShopList();
			}
			, (APIError e) =>
			{
				cbErrorForShopList();
			}
		);
	}
	
	// Exchangeを個別で呼び出す	
	private void cbSuccessForShopList()
	{
		// Keeps the first exchange product whose id is nonzero and equals m_shopExchangeId; with
		// no match, m_productList keeps its earlier value.
		uShopListData shopData = masterDataManager.Instance.GetShopListDataExchange();
		foreach (uShopListProductList product in shopData.productList)
		{
			if (product.shopExchangeId != 0 && product.shopExchangeId == m_shopExchangeId)
			{
				m_productList = product;
				break;
			}
		}

		// Footer index: AP gives 2 with banners and 0 without, BP gives 3 with banners and 1
		// without, and any other mode stays 0. Only 2 and 3 start the banner coroutine.
		int x = 0;
		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			if (masterDataManager.Instance.SystemBannerList != null && masterDataManager.Instance.SystemBannerList.bannerList != null && masterDataManager.Instance.SystemBannerList.bannerList.Count > 0)
			{
				x = 2;
			}
		}
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			x = 1;

			if (masterDataManager.Instance.SystemBannerList != null && masterDataManager.Instance.SystemBannerList.bannerList != null && masterDataManager.Instance.SystemBannerList.bannerList.Count > 0)
			{
				x = 3;
			}
		}

		if (Toggle_Footer != null)
		{
			Toggle_Footer.indexValue = x;
		}

		if (m_statusType == RECOVERY_STATUS_TYPE.BP && toggleSaleBanner != null)
		{
			// The sale banner is shown only in BP mode, when a matching product exists and its
			// exchange count is below its limit, e.g. 0 of 1 shows it and 1 of 1 hides it.
			toggleSaleBanner.booleanValue = m_productList != null && m_productList.exchangeCnt < m_productList.exchangeLimit ? true : false;
		}

		if (x == 2 || x == 3)
		{
			RsUtil.StartCoroutineSafe(this, co_CreateBanner());
		}

		// Set last, so the waiting coroutine resumes only after the footer and the sale banner are
		// decided; co_CreateBanner may still be loading its image.
		IsBoot = true;
	}

	private void cbErrorForShopList()
	{
		// A failed request turns the sale banner off but still sets IsBoot, so the coroutine
		// waiting on it can go on.
		toggleSaleBanner.booleanValue = false;
		IsBoot = true;
	}

	private IEnumerator co_CreateBanner()
	{
		// Uses only the first banner; cbSuccessForShopList starts this only after checking that
		// the list has at least one entry.
		APIResponseSystemBannerListData _data = masterDataManager.Instance.SystemBannerList.bannerList[0];
		UIButtonTween _button = Texture_SubBanner.GetComponent<UIButtonTween>();
		_button.gameObject.SetActive(true);
		UICompositeToggle _toggle = _button.GetComponent<UICompositeToggle>();
		// Binds the click to OnClick_BannerButton by method name, passing the banner id, redirect
		// id and web view path to its three parameters.
		_button.CallbackOnClick.Add(new EventDelegate(this, "OnClick_BannerButton", _data.bannerId, _data.redirectId, _data.webViewPath));
		// The event id is zero-padded to three digits for the image key, so 7 becomes "007"; the
		// material is assigned when the load callback fires.
		yield return RsSingleton<RsAssetManager>.Instance.LoadQuestEventBannerImageMatAsync(string.Format("{0:D3}", _data.eventId), x => { Texture_SubBanner.material = x; });
	}
	//PRAGMA MARK
	/**
	Init Override.
	*/
	protected override IEnumerator	Init()
	{
		// 少年ジョーバナー
		SimpleMessageData _data = masterDataManager.Instance.GetSimpleMessageForKey("SPECIAL_SHOP_BANNER");
		// Without this message m_shopExchangeId stays -1, and int.Parse throws if the message is
		// not an integer.
		if (_data != null)
		{
			string _shopId = _data.Message;
			m_shopExchangeId = int.Parse(_shopId);
		}

		// The mine exit button starts hidden and is shown later only in a MINE quest whose quest
		// battle screen object is found.
		exitMineButton.gameObject.SetActive(false);

		yield return null;

		// トップバナーチェック
		yield return CheckBannerType();
		// Waits frame by frame until a shop-list callback sets IsBoot, so the footer and the sale
		// banner are decided before the rest of the setup.
		while (!IsBoot)
		{
			yield return null;
		}

		// _status is null when UserStatus is null; the AP branch below reads its level and exp.
		uUserStatusData _status = masterDataManager.Instance.UserStatus == null ? null : masterDataManager.Instance.UserStatus.playerInfo;

		m_isApSubTutorial = false;
		m_isBpSubTutorial = false;
		m_itemName = string.Empty;

		ItemData _item;
		// ステータス回復タイプ
		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			bool isRaidDisp = false;
			Toggle_RaidStatus.gameObject.SetActive(isRaidDisp);
			if(isRaidDisp)
			{
				if(masterDataManager.Instance.UserRaidbossOccurrence.isAnyRaidbossAppear != (int)eRaidbossAnyFlg.ABSENCE)
				{
					int freeCnt = masterDataManager.Instance.RaidbossFreeCount.FreeBpCnt;
					if(freeCnt > 0)
					{
						badgeFreeBpRaidbossCnt.gameObject.SetActive(true);
						badgeFreeBpRaidbossCnt.num = freeCnt;
					}
					else
					{
						badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
					}
				}
				else
				{
					badgeFreeBpRaidbossCnt.gameObject.SetActive(false);
				}
			}

			// スタミナ情報代入
			m_preAP = m_beforeUserStatus.stamina;
			// Current AP comes from the before status given at boot, while the max comes from the
			// live player info.
			m_maxAP = masterDataManager.Instance.UserStatus.playerInfo.staminaMax;

			LogHelper.Log(">>>>> UIDialogStatusRecovery >>>>> Init >>>>> m_preAP : " + m_preAP);
			LogHelper.Log(">>>>> UIDialogStatusRecovery >>>>> Init >>>>> m_maxAP : " + m_maxAP);

			SetAP();

			labelTitle.text		= m_pointNotEnoughFlg ? "APが不足しています" : string.Empty;
			labelNotes.text		= m_pointNotEnoughFlg ? "APを回復しますか？" : string.Empty;
			statusToggle.SetIndexValue( 0 );
			toggleElixirType.booleanValue = true;
			toggleElixirIcon.booleanValue = true;
			labelElixirApBp.text = "AP回復する";
			labelRedCrystalApBp.text = "AP回復する";
			labelBlueCrystalApBp.text = "AP回復する";

			// Item id 18 is the same id OnClick_UseElixirButton sends in AP mode; its title fills
			// the elixir confirmation text.
			_item		= masterDataManager.Instance.GetItemData( 18 );
			m_itemName	= _item.ItemTitle;

			// 経験値情報変更
			int _rank = _status.level;
			float _exp = _status.exp;

			UserExperienceData nowExperienceData = masterDataManager.Instance.GetUserExperienceData(_rank);
			UserExperienceData nextExperienceData = masterDataManager.Instance.GetUserExperienceData(_rank + 1);
			_exp -= nowExperienceData.ExperienceNum;
			int _maxExp = nextExperienceData.ExperienceNum - nowExperienceData.ExperienceNum;
			float aftPer = _exp / _maxExp;
			if(aftPer > 1)
			{
				aftPer = 1;
			}

			// The common back button is created here, in AP mode only, and flagged as a dialog
			// back.
			commonBack = UIPartsCommonBack.Create(backButtonPanel, false, this);
			commonBack.isDialog = true;
			// MgrのバックからHomeクエストの時は戻る時にHomeクエストに戻る
			if (m_callbackNoBack != null)
			{
				// With a rest callback, the back button becomes a HOME button wired to
				// OnClick_HomeButton, and the background back button is hidden.
				commonBack.ForceSetButtonFunc(OnClick_HomeButton, (int)UIPartsCommonBack.category.HOME);
				BgBackBUtton.SetActive(false);
			}
			else
			{
				// Without a rest callback, the category is NONE unless the dialog was booted from
				// the quest list, where isShowEventTop chooses EVENT over QUEST_TOP.
				UIPartsCommonBack.category ct = UIPartsCommonBack.category.NONE;
				if (m_isBootFromQuestList)
				{
					if (isShowEventTop)
					{
						ct = UIPartsCommonBack.category.EVENT;
					}
					else
					{
						ct = UIPartsCommonBack.category.QUEST_TOP;
					}
				}
				commonBack.ForceSetButtonFunc(null, (int)ct);
				commonBack.isDialogBack = true;
			}
		}
		// ステータス回復タイプ
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			// The BP and GBP branches differ only in their texts and item id, 20 for BP and 21 for
			// GBP; both fill the BP gauge and use toggle index 1.
			Toggle_RaidStatus.gameObject.SetActive(false);
			// バトルポイント情報代入
			m_preBP = m_beforeUserStatus.bp;
			m_maxBP = masterDataManager.Instance.UserStatus.playerInfo.bpMax;

			LogHelper.Log(">>>>> UIDialogStatusRecovery >>>>> Init >>>>> m_preBP : " + m_preBP);
			LogHelper.Log(">>>>> UIDialogStatusRecovery >>>>> Init >>>>> m_maxBP : " + m_maxBP);

			SetBP();

			SetBP();
			
			labelTitle.text		= m_pointNotEnoughFlg ? "BPが不足しています" : string.Empty;
			labelNotes.text		= m_pointNotEnoughFlg ? "BPを回復しますか？" : string.Empty;
			statusToggle.SetIndexValue( 1 );
			toggleElixirType.booleanValue = false;
			toggleElixirIcon.booleanValue = false;
			labelElixirApBp.text = "BP回復する";
			labelRedCrystalApBp.text = "BP回復する";
			labelBlueCrystalApBp.text = "BP回復する";

			_item		= masterDataManager.Instance.GetItemData( 20 );
			m_itemName	= _item.ItemTitle;
		}
		// ギルド戦BP
		else
		{
			m_preBP = m_beforeUserStatus.bp;
			m_maxBP = masterDataManager.Instance.UserStatus.playerInfo.bpMax;

			SetBP();
			
			labelTitle.text		= m_pointNotEnoughFlg ? "GBPが不足しています" : string.Empty;
			labelNotes.text		= m_pointNotEnoughFlg ? "GBPを回復しますか？" : string.Empty;
			statusToggle.SetIndexValue( 1 );
			toggleElixirType.booleanValue = false;
			toggleElixirIcon.booleanValue = false;
			labelElixirApBp.text = "BP回復する";
			labelRedCrystalApBp.text = "BP回復する";
			labelBlueCrystalApBp.text = "BP回復する";

			_item		= masterDataManager.Instance.GetItemData( 21 );
			m_itemName	= _item.ItemTitle;
		}

	    LogHelper.Log("BattleManager.Instance.questType = " + BattleManager.Instance.questType);

	    // In a MINE quest with the quest battle screen present, the back panel is replaced by the
	    // mine exit button.
	    if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.MINE)
	    {
	        var screenQuest = GameObject.Find("Quest/UIScreenQuestBattle");
	        if (screenQuest != null)
	        {
	            backButtonPanel.gameObject.SetActive(false);
                exitMineButton.gameObject.SetActive(true);
	        }
	    }

		// Overrides the back category by quest type; quest types not listed keep the category set
		// earlier.
		if (commonBack != null && m_isFromQuest == true)
		{
			switch (BattleManager.Instance.questType)
			{
				case BattleManager.QUEST_TYPE.JOKERHOUSE	: 
				case BattleManager.QUEST_TYPE.MINE_BEFORE	: 
					commonBack.ForceSetButtonFunc(OnClick_HomeButton, (int)UIPartsCommonBack.category.QUEST_BACK);
					break;
				case BattleManager.QUEST_TYPE.FULLMOON	: 
				case BattleManager.QUEST_TYPE.METAL_RUSH	: 
				case BattleManager.QUEST_TYPE.ERRAND	: 
				case BattleManager.QUEST_TYPE.DOOR	: 
				case BattleManager.QUEST_TYPE.AVALON_WAR	: 
					commonBack.ForceSetButtonFunc(OnClick_HomeButton, (int)UIPartsCommonBack.category.EVENT);
					break;
			}
		}

		// Waits for co_ResetStatus, so the item counts and toggles are set before the layout is
		// adjusted and the canvas animates in.
		yield return RsUtil.StartCoroutineSafe( this, "co_ResetStatus" );

		// Clears any leftover count-up state before the dialog is shown.
		m_isAPRecovery = false;

		UILayoutOrder.AdjustLayout(this.gameObject);

		canvas.CanvasIn();
	}

	// 回復アイテム初期化
	private void ResetStatus()
	{
		RsUtil.StartCoroutineSafe( this, "co_ResetStatus" );
	}

	/// <summary>
	/// Fills the red and blue crystal rows first, then, one frame later, the elixir row for the
	/// current mode: the life elixir for AP and the battle elixir otherwise.
	/// </summary>
	private IEnumerator co_ResetStatus()
	{
		// 回復アイテム
		m_isEmptyRedCrystal = false;
		m_isEmptyElixir		= false;
		
		// レッドクリスタル設定
		SetItemParam( USE_ITEM_TYPE.RED_CRYSTAL );
		// ブルークリスタル設定
		SetItemParam( USE_ITEM_TYPE.BLUE_CRYSTAL );

		yield return null;

		int _index_main = 0;
		// エリクサー設定
		// ステータス回復タイプ
		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			SetItemParam( USE_ITEM_TYPE.LIFEELIXIR );
			_index_main = 0;
		}
		else if(m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			SetItemParam( USE_ITEM_TYPE.BATTLEELIXIR );
			_index_main = 4;
		}
		else
		{
			SetItemParam( USE_ITEM_TYPE.BATTLEELIXIR );
			_index_main = 4;
		}

		yield return null;

		// エリクサーが所持されているか
		if (m_isEmptyElixir == true)
		{
			// もしレッドクリスタルが所持さされていなければ、ブルークリスタル使用
			if (m_isEmptyRedCrystal == true)
			{
				// ブルクリを使用するケース
			}
			// レッドクリスタルを使用するケース
			else
			{
				// レッドクリスタルを使用することも出来る
				_index_main += 1;
			}
		}
		// エリクサーが所持されていない場合
		else
		{
			// エリクサーを使用することが出来る
			_index_main += 2;

			// もしレッドクリスタルが所持さされていなければ、ブルークリスタル使用
			if (m_isEmptyRedCrystal == true)
			{
				yield break;
			}
			// レッドクリスタルが使用できる
			else
			{
				_index_main += 1;
			}
		}
	}

	//PRAGMA MARK
	/**
	Update Override.
	*/
	protected override void OnUpdate()
	{
		if(m_isAPRecovery == true)
		{
			OnUpdateRecoveryAP();
		}
	}
	private void cb_ReloadItemList()
	{
		// Callback for the campaign exchange dialog; it restarts the shop, status and item fetch,
		// then redraws the item rows.
		LogHelper.Log("hana_log @@@@@  - cb_ReloadItemList");
		RsUtil.StartCoroutineSafe(this, co_ReloadItemList());
	}
	private IEnumerator co_ReloadItemList()
	{
		// Cleared first, so the wait loop below blocks until the new shop-list callback has run.
		IsBoot = false;

		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestShopList shopRequest = new APIRequestShopList();
		shopRequest.shopType = 2;
		List<System.Object> shopIdList = new List<System.Object>();
		shopIdList.Add(9);
		shopIdList.Add(3);
		shopRequest.shopIdList = shopIdList;
		requestList.Add(shopRequest);
		// Besides the shop list, the batch carries user status, user bit status and item list
		// requests before ResetStatus redraws the rows.
		requestList.Add(new APIRequestUserStatus());
		APIRequestUserBitStatus bitStatusRequest = new APIRequestUserBitStatus();
		bitStatusRequest.categoryId = 1;
		requestList.Add(bitStatusRequest);
		requestList.Add(new APIRequestItemList());


		yield return APIAgent.Instance.AccessHidden( requestList
			, (uShopList res) =>
			{
				cbSuccessForShopList();
			}
			, (APIError e) =>
			{
				cbErrorForShopList();
			}
		);

		while (!IsBoot)
		{
			yield return null;
		}

		ResetStatus();

		yield break;
	}

	// アイテム数設定
	private void SetItemParam(USE_ITEM_TYPE _type)
	{
		// レッドクリスタル
		if (_type == USE_ITEM_TYPE.RED_CRYSTAL)
		{
			// A held count of zero or less shows 0 in the label and turns the count toggle off.
			int currentCrystal = masterDataManager.Instance.UserStatus.playerInfo.crystal;
			if (currentCrystal <= 0)
			{
				Toggle_BeforeRedCrystal.booleanValue = false;
				labelBeforeRedCrystal.text = NumberDisp.Instance.ConvNum(0, 4);
			}
			else
			{
				Toggle_BeforeRedCrystal.booleanValue = true;
				labelBeforeRedCrystal.text = NumberDisp.Instance.ConvNum(currentCrystal, 4);
			}

			// The thumbnail loads asynchronously, and its texture is assigned whenever the
			// callback runs.
			AssetSupport.LoadAsync(thumbUseRedCrystal, masterDataManager.eAssetCategory.STAR_PIECE, (int)GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL, x => { thumbUseRedCrystal.mainTexture = x; }, null);

			// 状態表示
			if (masterDataManager.Instance.UserStatus.playerInfo.crystal > 0)
			{
				// Held crystals turn this toggle off; none turns it on and sets the empty flag
				// that co_ResetStatus clears on each refill.
				redCrystalToggle.booleanValue = false;
				int afterCrystal = masterDataManager.Instance.UserStatus.playerInfo.crystal - 1;
			}
			else
			{
				redCrystalToggle.booleanValue = true;
				m_isEmptyRedCrystal = true;
			}
		}
		// ブルークリスタル
		else if (_type == USE_ITEM_TYPE.BLUE_CRYSTAL)
		{
			int currentCrystalFree = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;
			if (currentCrystalFree <= 0)
			{
				Toggle_BeforeBlueCrystal.booleanValue = false;
				labelBeforeBlueCrystal.text = NumberDisp.Instance.ConvNum(0, 4);
			}
			else
			{
				Toggle_BeforeBlueCrystal.booleanValue = true;
				labelBeforeBlueCrystal.text = NumberDisp.Instance.ConvNum(currentCrystalFree, 4);
			}

			AssetSupport.LoadAsync(thumbUseBlueCrystal, masterDataManager.eAssetCategory.STAR_PIECE, (int)GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL, x => { thumbUseBlueCrystal.mainTexture = x; }, null);

			// Blue crystals mark the row usable only above 2, so a count of 2 shows "2" in the
			// label but the row is marked empty.
			if (masterDataManager.Instance.UserStatus.playerInfo.crystalFree > 2)
			{
				int afterCrystal = masterDataManager.Instance.UserStatus.playerInfo.crystal - 1;

				blueCrystalToggle.booleanValue = false;
			}
			else
			{
				blueCrystalToggle.booleanValue = true;
				m_isEmptyBlueCrystal = true;
			}
		}
		// エリクサー
		else if (_type == USE_ITEM_TYPE.LIFEELIXIR || _type == USE_ITEM_TYPE.BATTLEELIXIR)
		{
			// The held count is read from the user item's itemLife, and is 0 when the item is
			// absent: item 18 for LIFEELIXIR and item 20 for BATTLEELIXIR.
			uUserItemListData _userItem = null;
			int _getNum = 0;
			int _item_id = 0;

			// ライフエリクサー
			if(_type == USE_ITEM_TYPE.LIFEELIXIR)
			{
				_userItem = masterDataManager.Instance.GetUserItem(18);
				_getNum = ( _userItem != null ? _userItem.itemLife : 0 );
				_item_id = 18;
			}
			// バトルエリクサー
			else
			if(_type == USE_ITEM_TYPE.BATTLEELIXIR)
			{
				_userItem = masterDataManager.Instance.GetUserItem(20);
				_getNum = ( _userItem != null ? _userItem.itemLife : 0 );
				_item_id = 20;
			}

			AssetSupport.LoadAsync(thumbElixir, masterDataManager.eAssetCategory.ITEM, _item_id, x => { thumbElixir.mainTexture = x; }, null);

			int currentCrystalFree = masterDataManager.Instance.UserStatus.playerInfo.crystalFree;

			if(_getNum <= 0)
			{
				Toggle_BeforeElixir.booleanValue = false;
				labelBeforeElixir.text = "0";
			}
			else
			{
				Toggle_BeforeElixir.booleanValue = true;
				labelBeforeElixir.text = UISupporter.GetElixirNum(_getNum);
			}

			// 状態表示
			if (_getNum > 0)
			{
				// With elixirs held, the icon sprite is made fully transparent; with none it is
				// opaque and the empty flag is set.
				toggleElixirIcon.GetComponent<UISprite>().alpha = 0.0f;
				elixirToggle.booleanValue = false;

				int afterGetNum = _getNum - 1;
			}
			else
			{
				elixirToggle.booleanValue = true;
				toggleElixirIcon.GetComponent<UISprite>().alpha = 1.0f;
				m_isEmptyElixir = true;
			}

			// エリクサー回復の選択肢を出す条件
			if (m_statusType == RECOVERY_STATUS_TYPE.AP)
			{
				// The AP first-recovery sub tutorial is checked only when the before stamina is
				// below its max and no elixir is held; the BP check uses the live Bp below 100.
				if (m_beforeUserStatus.stamina < m_beforeUserStatus.staminaMax 
					&& _getNum <= 0)
				{
					m_isApSubTutorial = RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.AP_RECOVERY_FIRST);
				}
			}
			else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
			{
				if (masterDataManager.Instance.UserStatus.playerInfo.Bp < 100
					&& _getNum <= 0)
				{
					m_isBpSubTutorial = RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.BP_RECOVERY_FIRST);
				}
			}
		}
	}

	//PRAGMA MARK
	/**
	OnEnable Override.
	*/
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	//PRAGMA MARK
	/**
	OnDisable Override.
	*/
	protected override void OnDisable()
	{
		base.OnDisable();
	}
	//PRAGMA MARK
	/**
	OnShown Override.
	*/
	protected override void OnShown()
	{
		base.OnShown();
		// Fades the canvas in and clears m_isClick, so banner clicks are accepted from here on.
		RsUtil.StartCoroutineSafe( this, canvas.FadeIn( false ) );
		m_isClick = false;
	}
	//PRAGMA MARK
	/**
	OnHidden Override.
	*/
	protected override void OnHidden()
	{
		base.OnHidden();
	}
	//PRAGMA MARK
	/**
	UI系ボタンイベント.
	*/
	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}
	/// <summary>
	/// Runs the rest callback only when the dialog was launched from a quest and a rest callback
	/// was passed; otherwise the click does nothing here.
	/// </summary>
	private void OnClick_HomeButton()
	{
		if (m_isFromQuest == true && m_callbackNoBack != null)
		{
			m_callbackNoBack();
		}
	}
	/// <summary>
	/// Maps the mode to a label and a recovery category, with GBP sharing the BP category.
	/// Confirming hides the widget and starts the request; cancel only closes the message.
	/// </summary>
	private void OnClick_UseRedCrystalButton()
	{
		string _type_str = string.Empty;
		int _type = 0;

		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			_type_str = "AP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_AP;
		}
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			_type_str = "BP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_BP;
		}
		else
		{
			_type_str = "GBP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_BP;
		}

		UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty,
													"レッドクリスタルを使用して\n" + _type_str + "を回復します\nよろしいですか？",
													UIDialog.CommandType.YesNo,
													null);

		dialog.SetButtons("回復する", "キャンセル");

		dialog.Callback = x =>
		{
			if (x == 1)
			{
				widgetWrap.Hide(true);
				RsUtil.StartCoroutineSafe(this, DelayStartRedCrystalRecovery(_type));
			}
			else
			{
				dialog.Close();
			}
		};

		// Kept in the static field, so the delayed coroutine can fade it out and the static Close
		// can dismiss it.
		DialogMsg = dialog;
	}

	private IEnumerator DelayStartRedCrystalRecovery(int _type)
	{
		// Waits for the confirmation to fade out before the request batch is built and sent.
		yield return DialogMsg.FadeOut();

		List<APIRequestBase> requestList = new List<APIRequestBase>();
		{
			APIRequestItemCrystalRecovery request = new APIRequestItemCrystalRecovery();
			request.recoveryType = _type;
			// The red path sends assetValue 1, while the blue path sends 2.
			request.assetValue = 1;
			requestList.Add(request);
		}
		{
			APIRequestUserStatus request = new APIRequestUserStatus();
			requestList.Add(request);
		}
		requestList.Add(new APIRequestSystemGetTime());

		// When staminaFull comes back, the message closes and a validation text keyed to AP or BP
		// is shown, whose confirm runs the close delegate; otherwise the normal success path runs.
		// GBP gets the BP key because it sends the BP category.
		APIAgent.Instance.Access(requestList,
			(uUserCrystalRecovery res) =>
			{
				if (res.staminaFull == true)
				{
					DialogMsg.Close();
					string validateText = _type == (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_AP ? "RECOVARY_AP_MAX" : "RECOVARY_BP_MAX";
					UISupporter.ReqValidateMsg(validateText, () =>
					{
						OnClick_RecoveryDelegate();
						masterDataManager.Instance.IsChangedFaceHeader = true;
					}, null, string.Empty);
				}
				else
				{
					OnSuccess_API_ItemRecovery_UseBack();
				}
			},
			(APIError e) =>
			{
				OnError_API_ItemRecovery_UseBack();
			}, false, false);

		yield return null;
	}

	private void OnClick_UseBlueCrystalButton()
	{
		string _type_str = string.Empty;
		int _type = 0;

		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			_type_str = "AP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_AP;
		}
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			_type_str = "BP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_BP;
		}
		else
		{
			_type_str = "GBP";
			_type = (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_BP;
		}

		UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty,
											"ブルークリスタルを使用して\n" + _type_str + "を回復します\nよろしいですか？",
											UIDialog.CommandType.YesNo,
											null);

		dialog.SetButtons("回復する", "キャンセル");

		dialog.Callback = x =>
		{
			if (x == 1)
			{
				widgetWrap.Hide(true);
				RsUtil.StartCoroutineSafe(this, DelayStartBlueCrystalRecovery(_type));
			}
			else
			{
				dialog.Close();
			}
		};

		DialogMsg = dialog;
	}

	private IEnumerator DelayStartBlueCrystalRecovery(int _type)
	{
		// Same flow as the red crystal path, except that the request sends assetValue 2.
		yield return DialogMsg.FadeOut();

		List<APIRequestBase> requestList = new List<APIRequestBase>();

		{
			APIRequestItemCrystalRecovery request = new APIRequestItemCrystalRecovery();
			request.recoveryType = _type;
			request.assetValue = 2;
			requestList.Add(request);
		}
		{
			APIRequestUserStatus request = new APIRequestUserStatus();
			requestList.Add(request);
		}
		requestList.Add(new APIRequestSystemGetTime());

		APIAgent.Instance.Access(requestList,
			(uUserCrystalRecovery res) =>
			{
				if(res.staminaFull == true)
				{
					DialogMsg.Close();
					string validateText = _type == (int)GameGlobalConstant.STAR_PIECE_CATEGORY.RECOVERY_AP ? "RECOVARY_AP_MAX" : "RECOVARY_BP_MAX";
					UISupporter.ReqValidateMsg(validateText, () =>
					{
						OnClick_RecoveryDelegate();
						masterDataManager.Instance.IsChangedFaceHeader = true;
					}, null, string.Empty);
				}
				else
				{
					OnSuccess_API_ItemRecovery_UseBack();
				}
			},
			(APIError e) =>
			{
				OnError_API_ItemRecovery_UseBack();
			}, false, false );

		yield return null;
	}

	private void OnClick_UseElixirButton()
	{
		// Item id 18, 20 or 21 per mode matches the id Init used to fill m_itemName for the
		// confirmation text.
		string _type_str = string.Empty;
		int _type = 0;

		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			_type_str = "AP";
			_type = 18;
		}
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			_type_str = "BP";
			_type = 20;
		}
		else
		{
			_type_str = "GBP";
			_type = 21;
		}

		UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty,
													m_itemName + "を使用して\n" + _type_str + "を回復します\nよろしいですか？",
													UIDialog.CommandType.YesNo,
													null);

		dialog.SetButtons("回復する", "キャンセル");

		dialog.Callback = x =>
		{
			if (x == 1)
			{
				widgetWrap.Hide(true);
				RsUtil.StartCoroutineSafe(this, DelayStartItemRecovery(_type));
			}
			else
			{
				dialog.Close();
			}
		};

		DialogMsg = dialog;
	}

	// レスポンス取得まで時間がかかるためラグ埋め
	private IEnumerator DelayStartItemRecovery(int _type)
	{
		yield return DialogMsg.FadeOut();

		List<APIRequestBase> requestList = new List<APIRequestBase>();

		APIRequestItemRecovery tmp = new APIRequestItemRecovery();
		tmp.itemId = _type;
		tmp.itemNum = 1;
		requestList.Add(tmp);

		requestList.Add(new APIRequestUserStatus());
		requestList.Add(new APIRequestItemList());
		requestList.Add(new APIRequestSystemGetTime());

		APIAgent.Instance.Access(requestList
			, (APIResponseItemRecovery res) =>
			{
				// Unlike the crystal paths, this closes the message before checking staminaFull;
				// the AP key is picked only for item 18, so GBP's 21 gets the BP text.
				DialogMsg.Close();

				if (res.staminaFull == true)
				{
					string validateText = _type == 18 ? "RECOVARY_AP_MAX" : "RECOVARY_BP_MAX";
					UISupporter.ReqValidateMsg(validateText, () =>
					{
						OnClick_RecoveryDelegate();
						masterDataManager.Instance.IsChangedFaceHeader = true;
					}, null, string.Empty);
				}
				else
				{
					OnSuccess_API_ItemRecovery_UseBack();
				}
			}
			, (APIError e) =>
			{
				OnError_API_ItemRecovery_UseBack();
			}
		);

		yield return null;
	}

	private void OnClick_BuyCrystalButton()
	{
		// Opens the shop dialog and refreshes the item rows when it reports back.
		RsGUIManager.ReqDialog( "Others/UIDialogShop", true, (int a) => { ResetStatus(); } );
	}

	private void OnClick_BuyElixirButton()
	{
		// Finds the recovery-category item for the mode, then the recovery shop product with
		// exchange id 1 for item 18 or 2 for item 20; no exchange dialog opens when no id or
		// product matches.
		List<ItemData> items = masterDataManager.Instance.GetItemCategoryList(ItemData.eItemCategory.RECOVERY);

		ItemData item = new ItemData();
		if (m_statusType == RECOVERY_STATUS_TYPE.AP)
		{
			item = items.Find(x => x.ItemId == 18);
		}
		else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
		{
			item = items.Find(x => x.ItemId == 20);
		}

		uShopListData storeData = masterDataManager.Instance.ShopList.exchange.Find(x => x.shopId == (int)GameGlobalConstant.SHOP_ID.SHOP_ID_RECOVERY);

		uShopListProductList storeProductList = null;
		int shopExchangeId = 0;
		if (item.ItemId == 18)
		{
			shopExchangeId = 1;
		}
		else if (item.ItemId == 20)
		{
			shopExchangeId = 2;
		}
		if(shopExchangeId != 0)
		{
			storeProductList = storeData.productList.Find(x => x.shopExchangeId == shopExchangeId);
			if(storeProductList != null)
			{
				masterDataManager.shopWork.ProductList = storeProductList;
				var dialog = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew>("Exchange/UIDialogExchangeDetailItemSetNew");
				dialog.ShopExchangeData = storeProductList;
				dialog.ShopExchangeId = shopExchangeId;
				dialog.IsBack = true;
				dialog.ItemId = item.ItemId;
				dialog.Callback = ()=>
				{
					ResetStatus();
				};
				dialog.IsFromItemList = true;
			}
		}
	}

	//少年ジョー・クリスマスバナ-
	private void OnClick_CampaignBanner()
	{
		// Opens the exchange detail for the campaign product; on return, cb_ReloadItemList
		// refetches the data, so the sale banner's count check runs again.
		masterDataManager.shopWork.ProductList = m_productList;
		var dialog = RsGUIManager.ReqDialog<UIDialogExchangeDetailItemSetNew>("Exchange/UIDialogExchangeDetailItemSetNew");
		dialog.ShopExchangeId = m_shopExchangeId;
		dialog.IsBack = false;
		dialog.Callback = cb_ReloadItemList;
	}

	private void OnClick_RaidList()
	{
		// isRaid blocks repeat taps while the raid list request is pending; it is cleared in the
		// success callback.
		if(!isRaid)
		{
			isRaid = true;
			StartCoroutine_Auto(co_RaidInfo());
		}
	}

	//------------------------------------------------------------------------------
	//! @brief		BP時レイドボス回復
	//------------------------------------------------------------------------------
	private IEnumerator co_RaidInfo()
	{
	    LogHelper.Log("======onclick raid");
		APIRequestRaidbossList request = new APIRequestRaidbossList();
		yield return APIAgent.Instance.Access(request, 
			(uUserRaidbossList res)=> {
				isRaid = false;
				// The raid list dialog's callback closes the quest screen.
				var data = RsGUIManager.ReqDialog<UIDialogRaidList>("QuestUI/UIDialogRaidList", false);
				data.QuestFlg = true;
				data.mCallBack = () =>
				{
					BattleManager.Instance.CloseQuestScreen();
				};
			}, 
			(APIError e) =>
			{
			});
	}

	private void OnClick_RecoveryDelegate()
	{
		// Either keeps this dialog open and runs the callback at once, or closes the message and
		// this dialog first and runs the callback afterwards.
		if (isLeaveDialog)
		{
			if(m_callback != null)
			{
				m_callback();
			}
		}
		else
		{
			RsUtil.StartCoroutineSafe(this, CloseWithDialogMsg(m_callback));
		}
	}

	public static void Close()
	{
		// Nulling the field after closing makes a second call do nothing.
		if (DialogMsg != null)
		{
			DialogMsg.Close();
			DialogMsg = null;
		}
	}

	public IEnumerator CloseWithDialogMsg(System.Action callback)
	{
		// The callback runs four frames after the message closes and two frames after
		// OnClick_BackButton.
		Close();
		
		yield return null;
		yield return null;

		OnClick_BackButton();

		yield return null;
		yield return null;

		if (callback != null)
		{
			callback();
		}
	}

	// スマイルあめ使用成功
	private void OnSuccess_API_ItemRecovery_UseBack()
	{
		// With IsHiddenComplete set, the feedback is skipped: the barrier is lifted, the first
		// callback runs, the dialog closes and the flag is reset.
		if (IsHiddenComplete)
		{
			RsGUIManager.HideBarrier();
			if (m_callbackFst != null)
			{
				m_callbackFst();
			}
			OnClick_RecoveryDelegate();
			masterDataManager.Instance.IsChangedFaceHeader = true;
			IsHiddenComplete = false;
		}
		else
		{
			string _text = string.Empty;

			if (m_statusType == RECOVERY_STATUS_TYPE.AP)
			{
				_text = "APが全回復しました";
				SoundManager.SePlay(SoundManager.SE_ID._ap_recover);

				LogHelper.Log(">@>@>@>@> OnSuccess_API_ItemRecovery_UseBack");

				// ステータス代入
				m_apRecoveryVal = m_maxAP;

				string getTxt = string.Empty;
				// With m_apRecoveryVal just set to m_maxAP, the first branch is taken, so the
				// count-up is gated only by m_preAP being below m_maxAP.
				if (m_apRecoveryVal == m_maxAP)
				{
					getTxt = "AP全回復";
				}
				else if (m_apRecoveryVal > 0)
				{
					getTxt = "+" + m_apRecoveryVal;
				}
				
				// エフェクト発動
				if (getTxt != string.Empty && m_preAP < m_maxAP)
				{
					RsUtil.StartCoroutineSafe( this, "co_StartUIAnimation" );
				}

				// The first callback runs at once only in AP mode; BP and GBP do not call it on
				// this path.
				if (m_callbackFst != null)
				{
					m_callbackFst();
				}
			}
			else if (m_statusType == RECOVERY_STATUS_TYPE.BP)
			{
				_text = "BPが全回復しました";
				SoundManager.SePlay(SoundManager.SE_ID._bp_recover);
			}
			else
			{
				_text = "GBPが全回復しました";
				SoundManager.SePlay(SoundManager.SE_ID._bp_recover);
			}
		
			// The OK button closes the dialog through OnClick_RecoveryDelegate and sets
			// IsChangedFaceHeader.
			UIDialogMsg _dialog = UIDialogMsg.ShowDialog( string.Empty
													, _text
													, UIDialog.CommandType.OK
													, x => { OnClick_RecoveryDelegate();masterDataManager.Instance.IsChangedFaceHeader = true; }, true, UIScreen.Tag.Impotant );
		}
	}

	// スマイルあめ使用失敗
	private void OnError_API_ItemRecovery_UseBack()
	{

	}

	//------------------------------------------------------------------------------
	/*!
	 * @brief	Mine終了
	 */
	//------------------------------------------------------------------------------
	public void OnClick_MineExitBtn()
	{
		// Acts only in MINE quests; on OK, all dialogs are removed before BattleManager leaves the
		// mine.
		if (BattleManager.Instance.questType == BattleManager.QUEST_TYPE.MINE)
		{
			string message = "合金鉱山を出ると再入場できません。\n合金鉱山を出てよろしいですか？";
			UIDialogMsg.ShowDialog(string.Empty, message, UIDialog.CommandType.OkCancel,
				x =>
				{
					if (x == RsCommandValue.OK)
					{
						RsGUIManager.RemoveDialogAll(true);

						BattleManager.Instance.MineApiExit();
					}
				}
			);
		}
	}
	//PRAGMA MARK
	// 制御

	// 外部バナー起動
	private void OnClick_BannerButton(int _bannerId, int _redirectId, string webViewPath)
	{
		// Clicks are ignored before OnShown and while a banner action runs; both UISupporter
		// callbacks clear m_isClick again.
		if (m_isClick == true)
		{
			return;
		}

		m_isClick = true;
		RsSingleton<UISupporter>.Instance.OnClick_BannerButton(_bannerId, (int)eDisplayPriorityEnum.AP_BP_STOCK, () => { m_isClick = false; }, () => { m_isClick = false; });
	}

	// UIエフェクト発動チェック
	private IEnumerator co_StartUIAnimation()
	{
		// ゲームトップに戻ると一瞬存在を確認できるので暫定対応
		yield return new WaitForSeconds(1.0f);

		// The target is capped at max, e.g. 30 + 120 = 150 becomes 120, which gives SetAPRecovery
		// 90 steps.
		int _rcv = m_preAP + m_apRecoveryVal;
		if(_rcv > m_maxAP)
		{
			_rcv = m_maxAP;
		}

		// UIアニメーション
		SetAPRecovery(_rcv);
	}

	// 体力状態設定
	private void SetAP()
	{
		// E.g. 30 of 120 sets the bar to 0.25 and the label to "30/120".
		progressBarAP.value	= (float)m_preAP / (float)m_maxAP;

		// 数値表示
		if (labelAPNum != null)
		{
			labelAPNum.text = m_preAP.ToString() + "/" + m_maxAP.ToString();
		}
	}

	// BP状態設定
	private void SetBP()
	{
		// Fills the BP gauge and label in both BP and GBP modes, the same way SetAP fills the AP
		// gauge.
		progressBarBP.value	= (float)m_preBP / (float)m_maxBP;

		// 数値表示
		if (labelBPNum != null)
		{
			labelBPNum.text = m_preBP.ToString() + "/" + m_maxBP.ToString();
		}
	}

	// 体力アップ取得時の処理
	private void OnUpdateRecoveryAP()
	{
		// Each step adds one AP to the label only, not to progressBarAP; at one step per frame, 90
		// AP at 60 fps takes about 1.5 seconds.
		m_timeInterval += Time.deltaTime;

		if(m_timeInterval >= 0.01f)
		{
			m_timeInterval = 0.0f;

			++m_preAP;

			// 数値表示
			if (labelAPNum != null)
			{
				labelAPNum.text = m_preAP.ToString() + "/" + m_maxAP.ToString();
			}

			--m_apRecoveryCnt;
			if (m_apRecoveryCnt == 0)
			{
				m_isAPRecovery = false;
			}
		}
	}

	// 体力が回復する更新処理
	private void SetAPRecovery(int _val)
	{
		m_timeInterval = 0.0f;

		// 体力出力桁数設定
		m_apRecoveryCnt	= _val - m_preAP;
		m_apRecoveryIdx	= m_preAP % 10;

		m_isAPRecovery	= true;
	}
}
