/*
 * Shows a confirmation dialog for a gacha purchase paid in red or blue crystals, as a single pull
 * or a multi pull depending on m_IsMulti. When the dialog is shown, SetView reads both unit prices
 * from master data price type 12 and fills the balance labels. In multi mode it also fills the
 * total-cost labels and sets the blue button's toggle. Each click compares the player's balance
 * with the cost and then hands a pull count and a currency code to callback. A red shortfall opens
 * a not-enough dialog; a blue one opens an exchange dialog, and UpdateCallback refreshes the view
 * when the exchange completes.
 */
using UnityEngine;
using System.Collections;

public class UIDialogGachaSRConfirm : UIDialog {
	public bool	m_IsMulti;
	public int	m_gachaTryNum;
	[SerializeField]
	private UILabel		CrystalFreeNum;
	[SerializeField]
	private UILabel		CrystalNum;
	[SerializeField]
	private UILabel		MultiCrystalBlueUseNum;
	[SerializeField]
	private UILabel		MultiCrystalRedUseNum;
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	[SerializeField]
	private UICompositeToggle	toggleBlueCrystalBtn;

	private int			m_CrystalFreeNum;
	private int			m_CrystalNum;
	/// <summary>
	/// Pulls per multi purchase. Every multi cost below is the unit price times this, so a unit
	/// price of 5 gives 50.
	/// </summary>
	private int			multiCount = 10;

	/// <summary>
	/// Set by the first purchase that passes its balance check. Nothing in this class clears it, so
	/// later purchase clicks return without invoking callback again.
	/// </summary>
	private bool		button_called;
	/// <summary>
	/// コールバック.
	/// </summary>
	public System.Action<int, int>	callback;
	/// <summary>
	/// Optional. Invoked after a blue-to-red exchange so the opener can refresh, and skipped when
	/// it is null.
	/// </summary>
	public System.Action			updateCallback;

	//---------------------------------------------------------------------------------------------
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}

	//---------------------------------------------------------------------------------------------
	protected override void OnReload()
	{
		base.OnReload();
	}

	//---------------------------------------------------------------------------------------------
	protected override void OnShown()
	{
		base.OnShown();
		SetView();
		RsUtil.StartCoroutineSafe(this, Canvas.FadeIn(false));
	}

	private void SetView()
	{
		// Both prices come from price type 12: red goes into m_CrystalNum and blue into
		// m_CrystalFreeNum. SetView runs again after an exchange, so these values and the labels
		// follow the new balance.
		m_CrystalNum     = masterDataManager.Instance.GetGachaThemePriceTypeData(
			12,
			GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;
		m_CrystalFreeNum = masterDataManager.Instance.GetGachaThemePriceTypeData(
			12,
			GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL).Price;

		CrystalNum.text		= NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4);
		CrystalFreeNum.text	= NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4);
		
		// Only multi mode writes the cost labels and the button toggle. In single mode those
		// labels keep whatever they already held.
		if(m_IsMulti){
			ChangeButtonColorMulti();
			MultiCrystalRedUseNum.text	= NumberDisp.Instance.ConvNum(m_CrystalNum * multiCount, 3) + "個";
			MultiCrystalBlueUseNum.text	= NumberDisp.Instance.ConvNum(m_CrystalFreeNum * multiCount, 3) + "個";
			LogHelper.Log ("AvalonGacha : Confirm : m_IsMulti : true");
		}else{
		}
	}

	///連続クリスタルの色
	private void ChangeButtonColorMulti(){
		// The toggle is false when the free balance covers the whole multi cost and true
		// otherwise. With a unit price of 5, a free balance of 50 gives false and 49 gives true.
		if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			toggleBlueCrystalBtn.booleanValue = false;
		}else{
			toggleBlueCrystalBtn.booleanValue = true;
		}
	}

	/// <summary>
	/// Single red gacha button down.
	/// </summary>
	void StartSingleRedGacha()
	{
		if (m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			// The guard comes after the balance test, so a shortfall still opens its dialog even
			// after a purchase has been sent.
			if(button_called)
				return;
			button_called = true;
			// callback receives the pull count and a currency code: 1 on the red paths, 2 on the
			// blue paths. It is invoked without a null check, so it must be assigned before any
			// button is clicked.
			callback(1, 1);
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	/// <summary>
	/// Multis the red gacha.
	/// </summary>
	void StartMultiRedGacha()
	{	
		if (m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			if(button_called)
				return;
			button_called = true;
			callback(multiCount, 1);
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	/// <summary>
	/// Start the single blue gacha.
	/// </summary>
	void StartSingleBlueGacha()
	{
		if (m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			if(button_called)
				return;
			button_called = true;
			callback(1, 2);
		}
		else
		{
			// A blue shortfall offers an exchange instead of the not-enough dialog. UpdateCallback
			// then redraws the labels and toggle from the new balances.
			UISupporter.ReqDialogExchangeBlueToRed(UpdateCallback);
		}
	}

	/// <summary>
	/// Starts the multi blue gacha.
	/// </summary>
	void StartMultiBlueGacha()
	{
		if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			if(button_called)
				return;
			button_called = true;
			callback(multiCount, 2);
		}
		else
		{
			UISupporter.ReqDialogExchangeBlueToRed(UpdateCallback);
		}
	}

	/// <summary>
	/// Opens the dialog_ gacha crystal not enough.
	/// </summary>
	void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog(
			"Gacha/UIDialogGachaCrystalNotEnough",
			true);
	}

	private void UpdateCallback()
	{
		SetView();
		if( updateCallback != null ){
			updateCallback();
		}
	}

	/// <summary>
	/// Raises the click blue crystal event.
	/// </summary>
	public void OnClick_BlueCrystal(){
		if(m_IsMulti){
			StartMultiBlueGacha();
		}else{
			StartSingleBlueGacha();
		}
	}
	/// <summary>
	/// Raises the click red crystal event.
	/// </summary>
	public void OnClick_RedCrystal(){
		if(m_IsMulti){
			StartMultiRedGacha();
		}else{
			StartSingleRedGacha();
		}
	}

	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Closing goes through the FadeOut coroutine, which calls the base back-button handling
		// and then yields one frame.
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
