/*
 * Confirms a single or multi gacha draw paid in red or blue crystals. SetView reads per-draw
 * prices from theme 1, picks a text by m_gachaTryNum, shows both balances and the cost for the
 * mode set by m_IsMulti, and lights the buttons the player can afford. A crystal click plays BGM
 * and rechecks the balance. If it is enough, the click hides the panel, moves the barrier behind
 * nodeParent and calls callback with the draw count and 1 for red or 2 for blue. If not, red opens
 * a not-enough dialog and blue an exchange dialog whose return reruns SetView.
 */
using System.Collections;
using UnityEngine;
using System;

// ------------------------------------------------------------
/// <summary>
/// ガチャの結果が確定するポップアップ.
/// </summary>
public class UIDialogGachaRareConfirm : UIDialog
{
	// //////////////////////////////////////////////////////////
	#region メンバ変数

    [SerializeField]
    private UICompositeToggle TextToggle;
    [SerializeField]
    private UILabel CrystalFreeNum;
    [SerializeField]
    private UILabel CrystalNum;
    [SerializeField]
    private UILabel LabelInfoText;
    [SerializeField]
    private UILabel SingleCrystalBlueUseNum;
    [SerializeField]
    private UILabel SingleCrystalRedUseNum;
    [SerializeField]
    private UILabel MultiCrystalBlueUseNum;
    [SerializeField]
    private UILabel MultiCrystalRedUseNum;

	/// <summary>
	/// 一度API叩くと、連打禁止.
	/// </summary>
	private bool button_called = false;

    [SerializeField]
    private UICompositeToggle ToggleButtonType = null;

    [SerializeField]
    private UICompositeToggle SingleCrystalBlueText = null;
    [SerializeField]
    private UICompositeToggle SingleCrystalRedText = null;
    [SerializeField]
    private UICompositeToggle MultiCrystalBlueText = null;
    [SerializeField]
    private UICompositeToggle MultiCrystalRedText = null;

    [SerializeField]
    private UICompositeToggle SingleCrystalBlueBtn = null;
    [SerializeField]
    private UICompositeToggle SingleCrystalRedBtn = null;
    [SerializeField]
    private UICompositeToggle MultiCrystalBlueBtn = null;
    [SerializeField]
    private UICompositeToggle MultiCrystalRedBtn = null;

    [SerializeField]
    UICanvasWidgetBase Canvas = null;

    /// <summary>
    /// Set by the caller before showing; picks the multi or single layout, costs and click
    /// handlers.
    /// </summary>
    public bool m_IsMulti;

    /// <summary>
    /// 00回目のガチャ
    /// </summary>
    public int m_gachaTryNum;

	/// <summary>
	/// 確定した時のコールバック.
	/// </summary>
	public System.Action<int,int> callback = null;
    /// <summary>
    /// Called after the blue-to-red exchange dialog returns, once SetView has refreshed the view.
    /// </summary>
    public System.Action updateCallback = null;

    /// <summary>
    /// These two hold per-draw prices read from theme 1, not the player's holdings, which come from
    /// UserStatus.playerInfo.
    /// </summary>
    private int m_CrystalFreeNum;//無料水晶
    private int m_CrystalNum;//赤水晶
    /// <summary>
    /// Only ever 10, so multi costs are ten times the single price.
    /// </summary>
    private int multiCount = 10;

	#endregion

	// //////////////////////////////////////////////////////////
	#region 初期化

    protected override IEnumerator Init()
    {
        Canvas.CanvasIn();
        yield return null;
    }

    /// <summary>
    /// Set by OnShown so that the next OnFocusIn skips SetView once.
    /// </summary>
    private bool isOnShown = false;

    /// <summary>
    /// 表示直前
    /// </summary>
    protected override void OnShown()
	{
		base.OnShown();

        this.SetView();

        isOnShown = true;

        this.StartCoroutineSafe(Canvas.FadeIn(false));
	}


    protected override void OnReload()
    {
        base.OnReload();
    }


	/// <summary>
	/// フォーカスイン後（スワイプが無効になっているので注意.
	/// </summary>
    protected override void OnFocusIn()
	{
		base.OnFocusIn();

        // Every focus-in after that first one reruns SetView to refresh balances and buttons.
        if (!isOnShown)
        {
            this.SetView();
        }
        isOnShown = false;
	}

	#endregion

	// //////////////////////////////////////////////////////////
	#region ゲーム進行

	/// <summary>
	/// 確定した時の呼び出し.
	/// </summary>
	private void SetView()
	{
        //m_CrystalNum 赤水晶管理
        //m_CrystalFreeNum 無料水晶管理
        m_CrystalNum = masterDataManager.Instance.GetGachaThemePriceTypeData( 1 , GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL ).Price;
        // Prices always come from theme id 1; the dialog holds no theme id of its own.
        m_CrystalFreeNum = masterDataManager.Instance.GetGachaThemePriceTypeData( 1, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL ).Price;

        // Tries 0 and 1 use text 0, 2 uses text 1, and 3, higher or negative values use text 2.
        switch ( m_gachaTryNum )
        {
            case 0://水晶引いたことがない
            case 1://1回だけ水晶引いている
                if ( TextToggle != null ) { TextToggle.SetIndexValue( 0 ); }
            break;
            case 2://2回水晶引いて1回もゴールドを引いてない
                if ( TextToggle != null ) { TextToggle.SetIndexValue( 1 ); }               
            break;
            case 3://3回以上水晶引いてゴールドを引いてない
            default:
                if ( TextToggle != null ) { TextToggle.SetIndexValue( 2 ); }
            break;
        }

        // Balances are read from UserStatus each time SetView runs.
        this.CrystalNum.text = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false );
        this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum( masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false );
        // Multi mode sets both toggles to index 1 and shows the price times multiCount, e.g. a red
        // price of 50 shows 500.
        if ( m_IsMulti)
        {
            ChangeButtonColorMulti();
            this.ToggleButtonType.SetIndexValue( 1 );
            // Needs a UICompositeToggle on the same object.
            this.gameObject.GetComponent < UICompositeToggle >().SetIndexValue( 1 );

            this.MultiCrystalRedUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalNum * multiCount, 3, false, false );
            this.MultiCrystalBlueUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalFreeNum * multiCount, 3, false, false );
            // The question text is fixed to 10 draws, matching multiCount.
            this.LabelInfoText.text = "10連ガチャをまわしますか？";
            LogHelper.Log( "AvalonGacha : Confirm : m_IsMulti : true" );
        }
        else
        {
            ChangeButtonColorSingle();
            this.ToggleButtonType.SetIndexValue( 0 );
            this.gameObject.GetComponent <UICompositeToggle >().SetIndexValue( 0 );

            this.SingleCrystalRedUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalNum, 3, false, false );
            this.SingleCrystalBlueUseNum.text = NumberDisp.Instance.ConvNum( m_CrystalFreeNum, 3, false, false );
            this.LabelInfoText.text = "1連ガチャをまわしますか？";
            LogHelper.Log( "AvalonGacha : Confirm : m_IsMulti : false" );
        }
	}

	/// <summary>
	/// Change the color of the button single.
	/// </summary>
	private void ChangeButtonColorSingle()
	{
        LogHelper.Log( "AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystalFree : " + masterDataManager.Instance.UserStatus.playerInfo.crystalFree );
        // A balance equal to the price counts as affordable.
        if ( m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree )
        {
            this.SingleCrystalBlueBtn.booleanValue = true;
        }
        else
        {
            this.SingleCrystalBlueBtn.booleanValue = false;
        }
        LogHelper.Log( "AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystal : " + masterDataManager.Instance.UserStatus.playerInfo.crystal );
        if ( m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal )
        {
            this.SingleCrystalRedBtn.booleanValue = true;
        }
        else
        {
            this.SingleCrystalRedBtn.booleanValue = false;
        }
	}

    /// <summary>
    /// Change the color of the button multi.
    /// </summary>
    private void ChangeButtonColorMulti()
	{
        // 0 blue
        if ( m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree )
        {
             this.MultiCrystalBlueBtn.booleanValue = true;
        }
        else
        {
            this.MultiCrystalBlueBtn.booleanValue = false;
        }
        // 1 red
        if ( m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal )
        {
            this.MultiCrystalRedBtn.booleanValue = true;
        }
        else
        {
            this.MultiCrystalRedBtn.booleanValue = false;
        }
    }

  
    /// <summary>
    /// Starts the single red gacha.
    /// </summary>
    private void StartSingleRedGacha()
    {
        // Affordability is rechecked at click time from UserStatus.
        if ( m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal )
        {
            // button_called is only ever set to true, so at most one draw is started per dialog
            // instance. The check comes after the balance test, so a shortfall still opens its
            // dialog.
            if ( this.button_called ) { return; }
            this.button_called = true;

            // The panel is made invisible and the barrier moved behind nodeParent before the
            // callback runs.
            this.gameObject.GetComponent<UIPanel>().alpha = 0.0f;
            RsGUIManager.HideBarrier( false, UIBarrier.BarrierType.BehindCurrent );
            RsGUIManager.ShowBarrierBehindTarget( false, null, this.nodeParent );

            // callback is invoked without a null check, so it must be set before an affordable
            // click; (1, 1) is one draw paid in red.
            this.callback.Invoke( 1, 1 );
        }
        else
        {
            // A red shortfall opens the not-enough dialog, while blue shortfalls open the exchange
            // dialog instead.
            this.OpenDialog_GachaCrystalNotEnough();
        }
    }

    /// <summary>
    /// Starts the multi red gacha.
    /// </summary>
    private void StartMultiRedGacha()
    {
        // Needs ten single prices of red; on success the callback gets (multiCount, 1).
        if ( m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal )
        {
            if ( this.button_called ) { return; }
            this.button_called = true;

            this.gameObject.GetComponent<UIPanel>().alpha = 0.0f;
            RsGUIManager.HideBarrier( false, UIBarrier.BarrierType.BehindCurrent );
            RsGUIManager.ShowBarrierBehindTarget( false, null, this.nodeParent );

            this.callback.Invoke( multiCount, 1 );
        }
        else
        {
            this.OpenDialog_GachaCrystalNotEnough();
        }
    }
    
    /// <summary>
	/// Starts the single blue gacha.
	/// </summary>
	private void StartSingleBlueGacha()
	{
        if ( m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree )
		{
			if ( this.button_called ) { return; }
			this.button_called = true;

			this.gameObject.GetComponent <UIPanel >().alpha = 0.0f;
			RsGUIManager.HideBarrier( false, UIBarrier.BarrierType.BehindCurrent );
			RsGUIManager.ShowBarrierBehindTarget( false, null, this.nodeParent );

			this.callback.Invoke( 1 , 2 );
		}
		else
		{
            // The exchange dialog gets UpdateCallback so balances and buttons refresh when it
            // reports back.
            UISupporter.ReqDialogExchangeBlueToRed( UpdateCallback );
		}
	}

    /// <summary>
    /// 10連青ガチャ？
    /// </summary>
    private void StartMultiBlueGacha()
    {
        // Blue multi checks crystalFree, and on success the callback gets (multiCount, 2).
        if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
        {
            if (this.button_called) { return; }
            this.button_called = true;

            this.gameObject.GetComponent<UIPanel>().alpha = 0.0f;
            RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
            RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);

            this.callback.Invoke(multiCount, 2);
        }
        else
        {
            UISupporter.ReqDialogExchangeBlueToRed(UpdateCallback);
        }
    }

    /// <summary>
    /// ガチャやるほどお金ないよチャレンジ。
    /// 赤の水晶が足りないよ。
    /// </summary>
	private void OpenDialog_GachaCrystalNotEnough()
	{
        RsGUIManager.ReqDialog( "Gacha/UIDialogGachaCrystalNotEnough", true );
	}
    
    /// <summary>
    /// Updates the callback.
    /// </summary>
	private void UpdateCallback()
	{
		// The view refresh comes first, then the optional updateCallback.
		this.SetView();

		if ( this.updateCallback != null )
		{
			this.updateCallback();
		}
    }
    
    private void PlayBGM()
    {
        // Every crystal click and the back button cross-fade to this BGM before acting.
        SoundManager.BgmCrossFade( SoundManager.BGM_ID._BGM017 , 1.0f , true , 1.0f );
    }
    
    #endregion
    
    
	// //////////////////////////////////////////////////////////
	#region ボタンのコールバック
    
    // ブルー
    public void OnClick_BlueCrystal()
    {
        // Multi or single is chosen by m_IsMulti, which the caller sets.
        this.PlayBGM();

        if ( this.m_IsMulti )
        {
            this.StartMultiBlueGacha();
        }
        else
        {
            this.StartSingleBlueGacha();
        }
    }

    // レッド
    public void OnClick_RedCrystal()
    {
        this.PlayBGM();

        if ( this.m_IsMulti )
        {
            this.StartMultiRedGacha();
        }
        else
        {
            this.StartSingleRedGacha();
        }
    }

	/// <summary>
	/// 戻るボタンが押された時.
	/// </summary>
    public override void OnClick_BackButton()
    {
        this.PlayBGM();

        this.StartCoroutineSafe(this.FadeOut());
    }

    /// <summary>
    /// FadeOut's first step runs the base back handling, then yields one frame.
    /// </summary>
    private IEnumerator FadeOut()
    {
        base.OnClick_BackButton();

        yield return null;
    }

	#endregion
}
