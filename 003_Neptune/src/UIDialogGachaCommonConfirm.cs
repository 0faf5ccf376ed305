/*
 * Asks the player to confirm a gacha draw and to pay with blue or red crystals. SetView reads the
 * theme's prices from master data, shows the balances and the price times multiCount totals, and
 * uses the buttonBitIndex mask to decide which pay buttons appear. ChangeButtonColor then sets the
 * toggles and the shortage warning. A click checks the balance again and passes multiCount and a
 * currency code to callback. If the player is short, it opens the not-enough dialog or the
 * exchange dialog, and the exchange dialog reruns SetView through UpdateCallback. The caller sets
 * gachaThemeId, m_IsMulti and the callbacks before the dialog is shown.
 */
using System;
using System.Collections;
using MasterDataTable;
using UnityEngine;


public class UIDialogGachaCommonConfirm : UIDialog
{
	/// <summary>
	/// Bit positions within buttonBitIndex. BUTTON_ALL (7) sets bits 0, 1 and 2, BUTTON_BLUE_ONLY
	/// (5) sets bits 0 and 2, and BUTTON_RED_ONLY (6) sets bits 1 and 2.
	/// </summary>
	public const int BIT_BUTTON_BLUE  = 0;
	public const int BIT_BUTTON_RED   = 1;
	public const int BIT_BUTTON_SPACE = 2;

	public const int BUTTON_NONE      = 0;

	public const int BUTTON_ALL       = 7;
	public const int BUTTON_BLUE_ONLY = 5;
	public const int BUTTON_RED_ONLY  = 6;

	/********************/
	/* SerializeField   */
	/********************/
	[SerializeField]
	private UILabel LabelTitle;
	[SerializeField]
	private UILabel LabelInfoText;
	[SerializeField]
	private UILabel CrystalFreeNum;
	[SerializeField]
	private UILabel CrystalNum;
	[SerializeField]
	private UILabel LabelNoCrystal;
	[SerializeField]
	private UILabel LabelNoteText;
	[SerializeField]
	private UILabel MultiCrystalBlueUseNum;
	[SerializeField]
	private UILabel MultiCrystalRedUseNum;
	[SerializeField]
	private UILabel MultiCrystalBlueText;
	[SerializeField]
	private UILabel MultiCrystalRedText;
	[SerializeField]
	private UICompositeToggle MultiCrystalBlueBtn;
	[SerializeField]
	private UICompositeToggle MultiCrystalRedBtn;

	[SerializeField]
	private UICanvasWidgetBase Canvas;
	[SerializeField]
	private UICompositeToggle toggleTableButton;


	/********************/
	/* Runtime variable */
	/********************/
	// 遷移時設定
	[HideInInspector]
	public int gachaThemeId;
	[HideInInspector]
	public bool m_IsMulti;
	[HideInInspector]
	public int m_gachaTryNum;

	// 使用コンポーネントから受け渡し
	[HideInInspector]
	public Action<int, int> callback;
	[HideInInspector]
	public Action updateCallback;
	[HideInInspector]
	public Action closeCallback;

	// オプション設定
	[HideInInspector]
	public bool hideMultiCountInfo;
	[HideInInspector]
	private int m_CrystalFreeNum;
	[HideInInspector]
	private int m_CrystalNum;

	[HideInInspector]
	public bool isRedCrystalOnly;

	[HideInInspector]
	private bool button_called = false;
	private string bgmPlayName;
	/// <summary>
	/// True between OnShown and the next OnFocusIn, which lets that OnFocusIn skip the SetView that
	/// OnShown already started.
	/// </summary>
	private bool isOnShown;


	[HideInInspector]
	public int multiCount = 10;
	[HideInInspector]
	public string NoteText = string.Empty;
	public int buttonBitIndex = BUTTON_ALL;

	/********************
	 * Initialize
	 ********************/
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}

	protected override void OnReload()
	{
		base.OnReload();
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe( this, SetView() );
		isOnShown = true;
		RsUtil.StartCoroutineSafe( this, Canvas.FadeIn() );
	}

	protected override void OnFocusIn()
	{
		base.OnFocusIn();
		if (!isOnShown) {
			RsUtil.StartCoroutineSafe( this, SetView() );
		}
		isOnShown = false;
	}

	IEnumerator SetView()
	{
		// シングルならパラメータを1に固定
		if( !m_IsMulti )
		{
			multiCount = 1;
		}
		bgmPlayName = SoundManager.GetBgmPlayName();

		GachaThemeData gachaThemeData = masterDataManager.Instance.GetGachaThemeData( gachaThemeId );

		if( LabelTitle && gachaThemeData != null )
		{
			LabelTitle.text = gachaThemeData.GachaName;
		}

		// A missing red price leaves m_CrystalNum at its earlier value, zero at first. A missing
		// blue price marks the dialog red-only, and nothing here resets isRedCrystalOnly.
		GachaThemePriceTypeData redCrystalPriceData = masterDataManager.Instance.GetGachaThemePriceTypeData( gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL );
		GachaThemePriceTypeData blueCrystalPriceData = masterDataManager.Instance.GetGachaThemePriceTypeData( gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL );

		if( redCrystalPriceData != null )
		{
			m_CrystalNum = redCrystalPriceData.Price;
		}
		if( blueCrystalPriceData != null )
		{
			m_CrystalFreeNum = blueCrystalPriceData.Price;
		}
		else
		{
			isRedCrystalOnly = true;
		}
		CrystalNum.text = NumberDisp.Instance.ConvNum(
			masterDataManager.Instance.UserStatus.playerInfo.crystal
			, 4
			, false
			, false
		);
		CrystalFreeNum.text = NumberDisp.Instance.ConvNum(
			masterDataManager.Instance.UserStatus.playerInfo.crystalFree
			, 4
			, false
			, false
		);


		if( NoteText!=string.Empty )
		{
			LabelNoteText.gameObject.transform.parent.gameObject.SetActive( true );
			LabelNoteText.text = NoteText;
		}
		else
		{
			LabelNoteText.gameObject.transform.parent.gameObject.SetActive( false );
		}

		// 連表示
		string prefix = 1 < multiCount ? multiCount + "連" : string.Empty;
		LabelInfoText.gameObject.SetActive( !hideMultiCountInfo );
		LabelInfoText.text = string.Format( "{0}ガチャをまわしますか？", prefix );

		// 消費リソース調整
		if (isRedCrystalOnly)
		{
			// レッドクリスタルのみ使用
			buttonBitIndex = BUTTON_RED_ONLY;
		}

		toggleTableButton.SetBitMaskValue( buttonBitIndex );

		// A cleared bit hides that crystal's balance label and its button's parent. A later
		// SetView does not re-show them.
		if( !IsBitCheck( BIT_BUTTON_BLUE ) )
		{
			CrystalFreeNum.gameObject.SetActive( false );
			MultiCrystalBlueBtn.transform.parent.gameObject.SetActive( false );
		}
		if( !IsBitCheck( BIT_BUTTON_RED ) )
		{
			CrystalNum.gameObject.SetActive( false );
			MultiCrystalRedBtn.transform.parent.gameObject.SetActive( false );
		}

		ChangeButtonColor();
		// Each total is price times multiCount: a price of 300 with multiCount 10 shows 3000.
		MultiCrystalRedUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalNum * multiCount, 3 );
		MultiCrystalBlueUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalFreeNum * multiCount, 3 );

		yield return UILayoutOrder.StartAdjustLayoutCoroutine( gameObject );
	}

	private void ChangeButtonColor()
	{
		// isRed ends true when the dialog is red-only or the blue total is affordable. isBlue ends
		// true when the red total is affordable. Each toggle's booleanValue records whether its
		// total fits the balance, and the blue toggle is left unchanged when the dialog is
		// red-only.
		bool isRed = false;
		bool isBlue = false;
		if (isRedCrystalOnly)
		{
			// レッドクリスタルが消費できればOK
			isRed = true;
		}
		else
		{
			// ブルークリスタルが残っているなら有無を問わない
			if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
			{
				MultiCrystalBlueBtn.booleanValue = true;
				isRed = true;
			}
			else
			{
				MultiCrystalBlueBtn.booleanValue = false;
			}
		}

		if (m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			MultiCrystalRedBtn.booleanValue = true;
			isBlue = true;
		}
		else
		{
			MultiCrystalRedBtn.booleanValue = false;
		}
		bool showWarning = false;

		// These checks run in order, and a later match overwrites the text. With both bits set and
		// neither total affordable, the combined message is the one that stays.
		if((isRed && !isBlue && IsBitCheck(BIT_BUTTON_RED) && IsBitCheck(BIT_BUTTON_BLUE))
		   ||(!isBlue && IsBitCheck(BIT_BUTTON_RED) ))
		{
			LabelNoCrystal.text = "レッドクリスタルが不足しています";
			showWarning = true;
		}

		if((!isRed && isBlue && IsBitCheck(BIT_BUTTON_RED) && IsBitCheck(BIT_BUTTON_BLUE))
		   ||(!isRed && IsBitCheck(BIT_BUTTON_BLUE) )
		   )
		{
			LabelNoCrystal.text = "ブルークリスタルが不足しています";
			showWarning = true;
		}

		if(!isRed && !isBlue && IsBitCheck(BIT_BUTTON_RED) && IsBitCheck(BIT_BUTTON_BLUE))
		{
			LabelNoCrystal.text = "ブルークリスタルと\nレッドクリスタルが不足しています";
			showWarning = true;

		}

		LabelNoCrystal.gameObject.SetActive( showWarning );
	}

	private void StartRedGacha()
	{
		// レッドクリスタルをチェック
		if( m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal )
		{
			if (button_called)
			{
				return;
			}

			button_called = true;
			this.GetComponent<UIPanel>().alpha = 0;
			RsGUIManager.HideBarrier();
			RsGUIManager.ShowBarrierBehindTarget(false, null, nodeParent);
			callback( multiCount, 1 );        // Red = 1
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	/// <summary>
	/// Same flow as StartRedGacha, using the free balance. When the player is short, the exchange
	/// dialog gets UpdateCallback so the view and the caller refresh afterwards.
	/// </summary>
	private void StartBlueGacha()
	{
		// ブルークリスタルをチェック
		if( m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree )
		{
			if (button_called)
			{
				return;
			}

			button_called = true;
			this.GetComponent<UIPanel>().alpha = 0;
			RsGUIManager.HideBarrier();
			RsGUIManager.ShowBarrierBehindTarget(false, null, nodeParent);
			callback( multiCount, 2 );        // Blue = 2
		}
		else
		{
			//　交換ダイアログを開く
			UISupporter.ReqDialogExchangeBlueToRed( UpdateCallback );
		}
	}

	void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog( "Gacha/UIDialogGachaCrystalNotEnough" );
	}

	/// <summary>
	/// Rebuilds the view from the current balances, then notifies updateCallback if it is set.
	/// </summary>
	void UpdateCallback()
	{
		RsUtil.StartCoroutineSafe( this, SetView() );

		if ( updateCallback != null )
		{
			updateCallback();
		}
	}

	/// <summary>
	/// Cross-fades back to the BGM name captured in SetView. Every button action calls this first.
	/// </summary>
	void PlayBGM()
	{
		SoundManager.BgmCrossFade( bgmPlayName, 3.0f, true );
	}

	/********************
	 * Button action
	 ********************/
	public void OnClick_BlueCrystal()
	{
		PlayBGM();

		StartBlueGacha();
	}

	public void OnClick_RedCrystal()
	{
		PlayBGM();

		StartRedGacha();
	}

	public override void OnClick_BackButton()
	{
		PlayBGM();

		if( closeCallback != null )
		{
			closeCallback();
		}

		RsUtil.StartCoroutineSafe( this, FadeOut() );
	}

	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();

		yield return null;
	}

	public static bool IsBitCheck(int bitIndex, int bit)
	{
		// Shifts the mask right by bit and tests the lowest bit. IsBitCheck(6, 0) gives 6 & 1 = 0,
		// so false. IsBitCheck(6, 1) gives 3 & 1 = 1, so true.
		return ((bitIndex >> bit) & 1) != 0;
	}

	public bool IsBitCheck(int bit)
	{
		return IsBitCheck(buttonBitIndex, bit);
	}
}
