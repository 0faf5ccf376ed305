/*
 * Runs the bottom navigation bar. The home, smith, gacha, status, castle and menu handlers return
 * at once during the tutorial. Otherwise they wait for all master data to load, then request their
 * screen or dialog unless that screen is already current. Each time the bar is shown through its
 * transition, UpdateGacha reloads the gacha button art and decides whether to show a new-badge by
 * comparing the badge asset's version with the one in local save data. Clicking gacha while the
 * badge shows saves that version. FinishInitialize resets the poco control and picks the highlight
 * on toggleMenuType from the player's item count.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UIFaceFooter.
/// </summary>
public class UIFaceFooter : UIFace
{
	public enum MENU_TYPE
	{
		/// <summary>ホーム.</summary>
		HOME,

		/// <summary>城.</summary>
		CASTLE,
	}

	/// <summary>
	/// 使用するメニュー
	/// </summary>
	public enum FOOTER_MENU
	{
		/// <summary>
		/// These values are cast to int and written to toggleMenuType.indexValue, so HOME is index
		/// 0 and NONE is index 6; reordering the members changes which index each caller selects.
		/// </summary>
		HOME = 0x00,
		SMITH,
		STATUS,
		GACHA,
		CASTLE,
		MENU,
		NONE
	}

	/// <summary>
	/// メニュータイプ.
	/// </summary>
	[SerializeField]
	private MENU_TYPE	menuType;

	/// <summary>
	/// フッター非アクティブでタッチされたときにタップ音を鳴らすためのコライダー
	/// </summary>
	[SerializeField]
	private BoxCollider	barrier;

	/// <summary>
	/// メニュータイプ用Composite
	/// </summary>
	[SerializeField]
	private UICompositeToggle toggleMenuType;

	/// <summary>
	/// タップ防止コライダー
	/// </summary>
	[SerializeField]
	private GameObject guardCollider;

	/// <summary>
	/// ポココントロール
	/// </summary>
	[SerializeField]
	private UIPartsPocoSystem poco;

	/// <summary>
	/// ポココントロール非表示化用時に必要
	/// </summary>
	[SerializeField]
	public UIButtonTween HomeButton;

	/// <summary>
	/// フッター部分のの上下移動
	/// </summary>
	[SerializeField]
	private UITransition trans;

	[SerializeField]
	private UITexture textureGachaIcon;
	[SerializeField]
	private UITexture textureGachaIconAdditive;
	[SerializeField]
	private UITexture textureGachaBase;
	[SerializeField]
	private UITexture textureGachaRibbon;

	[SerializeField]
	private GameObject Go_GachaNew;

	[SerializeField]
	private UICanvasWidgetBase canvas_NEW;

	/// <summary>
	/// Badge version found by UpdateGacha and written to local save data when gacha is clicked
	/// while the badge is visible; stays 0 until a newer version is seen.
	/// </summary>
	private int m_gachaNewVersion = 0;

	/// <summary>
	/// Set by FinishInitialize and cleared on the next OnUpdate, so it is true for at most one
	/// update.
	/// </summary>
	private bool isFinishInit;

	private float badgeDelayTime = 2.5f;
	private readonly float badgeDelayTimeHome = 2.5f;
	private readonly float badgeDelayTimeOthers = 1f;

	/// <summary>
	/// All four art loads are started before any is awaited, so they run side by side; the yields
	/// afterwards only wait for all of them. The badge stays hidden during the loads and for a
	/// further 1.2 seconds. It is then shown only if FOOTER_GACHA_BADGE data exists and its Version
	/// is above versionGachaFooterNew: saved 3 with asset 4 shows the badge and records 4. With
	/// saved 4 and asset 4, or no asset data, it stays hidden.
	/// </summary>
	public IEnumerator UpdateGacha()
	{
		if( Go_GachaNew != null )
		{
			Go_GachaNew.SetActive( false );
		}

		Coroutine iconCoroutine = UISupporter.LoadAssetBundleMaterial( "FOOTER_GACHA_ICON", textureGachaIcon );
		Coroutine additiveCoroutine = UISupporter.LoadAssetBundleTexture( "FOOTER_GACHA_ICON_ADDITIVE", textureGachaIconAdditive );
		Coroutine uiCoroutine = UISupporter.LoadAssetBundleMaterial( "FOOTER_GACHA_BASE_BUTTON", textureGachaBase );
		Coroutine ribbonCoroutine = UISupporter.LoadAssetBundleMaterial( "FOOTER_GACHA_RIBBON", textureGachaRibbon );

		GeneralAssetBundleData _data = UISupporter.GetEnableAssetData( "FOOTER_GACHA_BADGE" );
		bool _isDisp = false;
		if (_data != null)
		{
			if ( RsSingleton<SaveDataManager>.Instance.localSaveData.versionGachaFooterNew < _data.Version )
			{
				_isDisp = true;
				m_gachaNewVersion = _data.Version;
			}
		}

		yield return iconCoroutine;
		yield return additiveCoroutine;
		yield return uiCoroutine;
		yield return ribbonCoroutine;

		yield return new WaitForSeconds( 1.2f );
		if( Go_GachaNew != null )
		{
			Go_GachaNew.SetActive( _isDisp );
			if( _isDisp )
			{
				canvas_NEW.CanvasIn();
				RsUtil.StartCoroutineSafe(this, canvas_NEW.FadeIn(false) );
			}
		}
	}


	/// <summary>バリア.</summary>
	public void SetBarrier(bool isActive)
	{
		barrier.gameObject.SetActive(isActive);
	}

	/// <summary>
	/// ポコを待機アニメに戻す。大抵の演出の終わりには呼んでおく。
	/// （戦闘テスト画面のみ、そこから呼ばれても何も起こらない。）
	/// </summary>
	public void ReloadPocoSystem()
	{
		poco.ProcInit();
	}

	/// <summary>
	/// 初期化処理後
	/// </summary>
	public void FinishInitialize()
	{
		// Runs before the tutorial check, so the exchange ticket limit list is loaded into master
		// data even during the tutorial.
		masterDataManager.Instance.SimpleExchangeTicketLimitList = UISupporter.GetSimpleJson<APISimpleExchangeTicketLimit>("EXCHANGE_TICKET_LIMIT");

		poco.DirectClose( true );
		poco.ProcInit();

		// Raised before the tutorial return, so it is set even when the highlight step is skipped.
		isFinishInit = true;

		//チュートリアル中は呼び出さない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		// The open count is item 33's itemLife divided by the silver raid theme's Price, using
		// integer division. 250 and 100 give 2 and select GACHA; 50 and 100 give 0 and select
		// NONE. A missing item counts as 0, and a missing theme or a Price of 0 or less keeps the
		// count at 0, which also avoids dividing by zero.
		uUserItemListData _data = masterDataManager.Instance.GetUserItem( 33 );
		int _count = (_data == null) ? 0 : _data.itemLife;

		int _openCount = 0;
		GachaThemeData gachaTheme = masterDataManager.Instance.GetGachaThemeData(GachaThemeData.THEME_ID_RAID_SILVER);
		if ( gachaTheme != null && 0 < gachaTheme.Price )
		{
			_openCount = _count / gachaTheme.Price;
		}
		bool _isEnable = (0 < _openCount) ? true : false;

		if( _isEnable )
		{
			toggleMenuType.indexValue = (int)UIFaceFooter.FOOTER_MENU.GACHA;
		}
		else
		{
			toggleMenuType.indexValue = (int)UIFaceFooter.FOOTER_MENU.NONE;
		}
	}

	// ========================================================================================

	//===============================
	// 初期化 ----
	//-------------------------------

	protected override void OnAwake()
	{
		base.OnAwake();
	}

	//===============================
	// Start ----
	//-------------------------------

	protected override void OnStart()
	{
		base.OnStart();

		SetBarrier(false);
	}

	//===============================
	// 表示された通知 ----
	//-------------------------------

	protected override void OnShown()
	{
		base.OnShown();
	}

	// ========================================================================================

	/// <summary>
	/// Instance.
	/// </summary>
	private static UIFaceFooter instance;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static UIFaceFooter Instance
	{
		get
		{
			// Finds the object named UIFaceFooter on first use and caches its component. It
			// returns null with no warning when no such object exists, and warns only when the
			// object lacks the component.
			if(instance == null)
			{
				GameObject go = GameObject.Find("UIFaceFooter");
				if(go != null)
				{
					instance = go.GetComponent<UIFaceFooter>();
					if(instance == null)
					{
						LogHelper.LogWarning("An instance of " + typeof(UIFaceFooter) + 
						          " is needed in the scene, but there is none.");
					}
				}
			}
			return instance;
		}
	}

	//===============================
	// アップデート.
	//-------------------------------

	protected override void OnUpdate()
	{
		// :初期化時のみ実行.
		if(isFinishInit)
		{
			isFinishInit = false;
		}
	}

	public void SetMenuType(MENU_TYPE MenuType, bool Animation = true)
	{
	}

	//===============================
	// フッターバッチの倍率変更.
	//-------------------------------
	public void UpdateBadgeScale()
	{
	}

	//===============================
	// InputEvent.
	//-------------------------------

	/// <summary>
	/// Onclicks the home.
	/// </summary>
	private void OnClick_Home()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		// The request runs in the callback once master data has loaded, not at click time. It is
		// skipped when there is no current screen or my page is already shown.
		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			if (RsGUIManager.currentScreen2 && RsGUIManager.currentScreen2.name != "UIScreenMyPage")
			{
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

				UISupporter.ReqScreenMyPage();
			}
		});
	}

	/// <summary>
	/// Onclicks the Enhance
	/// </summary>
	private void OnClick_Enhance()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			if (RsGUIManager.currentScreen2 && RsGUIManager.currentScreen2.name != "UIScreenSmithTop")
			{
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

				RsGUIManager.ReqScreen("UIScreenSmithTop", true);
				UIDialogLoadingBarrier.ShowDialog(0);
			}
		});
	}

	/// <summary>
	/// Onclicks the money.
	/// </summary>
	private void OnClick_Gacha()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			if (RsGUIManager.currentScreen2 && RsGUIManager.currentScreen2.name != "Gacha/UIScreenGachaTop")
			{
				// Only a visible badge is acknowledged: its version is saved before the screen
				// changes, so UpdateGacha keeps it hidden until a newer badge version appears.
				if( Go_GachaNew != null && Go_GachaNew.activeSelf )
				{
					RsSingleton<SaveDataManager>.Instance.localSaveData.versionGachaFooterNew = m_gachaNewVersion;
					RsSingleton<SaveDataManager>.Instance.Save();
					Go_GachaNew.SetActive( false );
				}

				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

				RsGUIManager.ReqScreen("Gacha/UIScreenGachaTop", true);
				UIDialogLoadingBarrier.ShowDialog(0);
			}
		});
	}

	/// <summary>
	/// Onclicks my status.
	/// </summary>
	private void OnClick_MyStatus()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			if (RsGUIManager.currentScreen2 && RsGUIManager.currentScreen2.name != "UIScreenMyStatus")
			{
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

				// The status screen is opened in regular mode with the regular deck category,
				// whatever was selected before.
				masterDataManager.statusWork.currentSelectMode = StatusWork.eMystatusMode.TYPE_REGULAR;
				masterDataManager.statusWork.deckEditData.SelectingDeckCategory = uUserCardDeckSet.DECK_CATEGORY.REGULAR;
				// The footer highlight moves to STATUS only when the async request reports
				// success.
				if (RsGUIManager.ReqScreenAsync("UIScreenMyStatus", true))
				{
					toggleMenuType.indexValue = (int)UIFaceFooter.FOOTER_MENU.STATUS;
				}
			}
		});
	}

	/// <summary>
	/// 城
	/// </summary>
	private void OnClick_Castle()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			if (RsGUIManager.currentScreen2 && RsGUIManager.currentScreen2.name != "Town/UIScreenCastleTop")
			{
				RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

				RsGUIManager.ReqScreen("Town/UIScreenCastleTop", true);
			}
		});
	}

	private void Onclick_PocoMenu()
	{
	}

	/// <summary>
	/// Onclicks the menu.
	/// </summary>
	private void OnClick_Menu()
	{
		// チュートリアルならメニュー画面へ遷移させない
		if( TutorialManager.GetIsTutorial() )
		{
			return;
		}

		// There is no current-screen check here, so the menu dialog is requested on every
		// non-tutorial click.
		masterDataManager.WaitForLoadMaster( masterDataManager.LoadMasterType.ALL, delegate
		{
			RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);

			RsGUIManager.ReqDialogAsync("Others/UIDialogMenu", true);
		});
	}

	/// <summary>
	/// 暗黙のキャンセルが出来ないように
	/// </summary>
	public void SetGuardCollider( bool Active )
	{
		guardCollider.SetActive( Active );
		// The gacha badge is hidden on every call, whether the guard goes on or off; only a later
		// UpdateGacha can show it again.
		if (Go_GachaNew != null)
		{
			Go_GachaNew.SetActive(false);
		}

	}

	/// <summary>
	/// UITransitionから建てられた時呼ばれる。
	/// </summary>
	private void TransShow()
	{
		trans.Tween.ignoreTimeScale = false;
		// Hiding without animation first puts the footer in its hidden state before Show runs.
		trans.Hide( false );
		trans.Show( isAnim );

		// Every show restarts UpdateGacha, so the art and badge are refreshed each time the footer
		// appears.
		RsUtil.StartCoroutineSafe(this, Instance.UpdateGacha() );
	}
	/// <summary>
	/// UITransitionから隠される時呼ばれる。
	/// </summary>
	private void TransHide()
	{
		trans.Hide( isAnim );
	}
}
