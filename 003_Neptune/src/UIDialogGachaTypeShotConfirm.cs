/*
 * Confirms a gacha purchase in one of three forms, single, multi or special, each payable in red
 * or blue crystals. Both unit prices are fixed at 5 by the field initializers, and multi and
 * special both cost ten times that. SetView shows both balances, switches the dialog's own toggle
 * to the layout for gachaType and fills that layout's cost labels. The red and blue click handlers
 * dispatch on gachaType and check the balance. They then pass a pull count and currency code to
 * callback once, or open the not-enough dialog.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIDialogGachaTypeShotConfirm : UIDialog {
	[HideInInspector]public bool	m_IsMulti;
	[HideInInspector]public GachaType	gachaType;
	[HideInInspector]public int	m_gachaTryNum;
	[SerializeField]
	private UICompositeToggle	TextToggle;
	[SerializeField]
	private UILabel		CrystalFreeNum;
	[SerializeField]
	private UILabel		CrystalNum;
	[SerializeField]
	private UILabel		LabelInfoText;
	[SerializeField]
	private UILabel		SingleCrystalBlueUseNum;
	[SerializeField]
	private UILabel		SingleCrystalRedUseNum;
	[SerializeField]
	private UILabel		MultiCrystalBlueUseNum;
	[SerializeField]
	private UILabel		MultiCrystalRedUseNum;
	[SerializeField]
	private UILabel		SpecialCrystalBlueUseNum;
	[SerializeField]
	private UILabel		SpecialCrystalRedUseNum;
	[SerializeField]
	private UICompositeToggle	SingleCrystalBlueText;
	[SerializeField]
	private UICompositeToggle	SingleCrystalRedText;
	[SerializeField]
	private UICompositeToggle	MultiCrystalBlueText;
	[SerializeField]
	private UICompositeToggle	MultiCrystalRedText;
	[SerializeField]
	private UICompositeToggle	SpecialCrystalBlueText;
	[SerializeField]
	private UICompositeToggle	SpecialCrystalRedText;
	[SerializeField]
	private UICompositeToggle	SingleCrystalBlueBtn;
	[SerializeField]
	private UICompositeToggle	SingleCrystalRedBtn;
	[SerializeField]
	private UICompositeToggle	MultiCrystalBlueBtn;
	[SerializeField]
	private UICompositeToggle	MultiCrystalRedBtn;
	[SerializeField]
	private UICompositeToggle	SpecialCrystalBlueBtn;
	[SerializeField]
	private UICompositeToggle	SpecialCrystalRedBtn;	
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	
	/// <summary>
	/// Set when the first purchase is sent. Nothing here clears it, so the dialog sends at most one
	/// purchase.
	/// </summary>
	private bool		button_called;
	
	/// <summary>
	/// Receives the pull count and a currency code: 1 for red, 2 for blue. It is invoked without a
	/// null check, so it must be assigned before any click.
	/// </summary>
	[HideInInspector] public System.Action<int, int>	callback;
	/// <summary>
	/// These values are not read from master data. A single pull costs 5 and a multi or special
	/// purchase costs 5 × 10 = 50, in either colour.
	/// </summary>
	private int			multiCount = 10;
	private int			m_CrystalFreeNum = 5;
	private int			m_CrystalNum = 5;
	
	[HideInInspector]
	public enum GachaType
	{
		SINGLE,
		MULTI,
		SPECIAL
	}
	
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
		CrystalNum.text		= NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4);
		CrystalFreeNum.text	= NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4);
		// The toggle on this dialog's own GameObject picks the layout: 0 for single, 1 for multi,
		// 2 for special. Only the selected layout's cost labels are written.
		switch(gachaType){
		case GachaType.SINGLE:
			gameObject.GetComponent<UICompositeToggle>().SetIndexValue(0);
			SingleCrystalRedUseNum.text	= m_CrystalNum.ToString() + "個";
			SingleCrystalBlueUseNum.text	= m_CrystalFreeNum.ToString() + "個";
			break;

		case GachaType.MULTI:
			gameObject.GetComponent<UICompositeToggle>().SetIndexValue(1);
			MultiCrystalRedUseNum.text	= (m_CrystalNum * multiCount).ToString() + "個";
			MultiCrystalBlueUseNum.text	= (m_CrystalFreeNum * multiCount).ToString() + "個";
			break;

		// Special shows the same totals as multi.
		case GachaType.SPECIAL:
			gameObject.GetComponent<UICompositeToggle>().SetIndexValue(2);
			SpecialCrystalRedUseNum.text	= (m_CrystalNum * multiCount).ToString() + "個";
			SpecialCrystalBlueUseNum.text	= (m_CrystalFreeNum * multiCount).ToString() + "個";
			break;
		}
	}
	
	///単発クリスタルの色
	private void ChangeButtonColorSingle(){
		LogHelper.Log ("AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystalFree : "+ masterDataManager.Instance.UserStatus.playerInfo.crystalFree);
		if (m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			SingleCrystalBlueUseNum.GetComponent<UICompositeToggle> ().booleanValue = false;
			SingleCrystalBlueText.booleanValue = false;
			SingleCrystalBlueBtn.booleanValue = false;
		}else{
			SingleCrystalBlueUseNum.GetComponent<UICompositeToggle> ().booleanValue = true;
			SingleCrystalBlueText.booleanValue = true;
			SingleCrystalBlueBtn.booleanValue = true;
		}
		LogHelper.Log ("AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystal : "+ masterDataManager.Instance.UserStatus.playerInfo.crystal);
		if (m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			SingleCrystalRedUseNum.GetComponent<UICompositeToggle> ().booleanValue = false;
			SingleCrystalRedText.booleanValue = false;
			SingleCrystalRedBtn.booleanValue = false;
		}else{
			SingleCrystalRedUseNum.GetComponent<UICompositeToggle> ().booleanValue = true;
			SingleCrystalRedText.booleanValue = true;
			SingleCrystalRedBtn.booleanValue = true;
		}
	}
	///連続クリスタルの色
	private void ChangeButtonColorMulti(){
		if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			MultiCrystalBlueUseNum.GetComponent<UICompositeToggle> ().booleanValue = false;
			MultiCrystalBlueText.booleanValue = false;
			MultiCrystalBlueBtn.booleanValue = false;
		}else{
			MultiCrystalBlueUseNum.GetComponent<UICompositeToggle> ().booleanValue = true;
			MultiCrystalBlueText.booleanValue = true;
			MultiCrystalBlueBtn.booleanValue = true;
		}
		if (m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			MultiCrystalRedUseNum.GetComponent<UICompositeToggle> ().booleanValue = false;
			MultiCrystalRedText.booleanValue = false;
			MultiCrystalRedBtn.booleanValue = false;
		}else{
			MultiCrystalRedUseNum.GetComponent<UICompositeToggle> ().booleanValue = true;
			MultiCrystalRedText.booleanValue = true;
			MultiCrystalRedBtn.booleanValue = true;
		}
	}

	/// <summary>
	/// Single red gacha button down.
	/// </summary>
	void StartSingleRedGacha()
	{
		// Red costs are compared with the paid balance crystal; the blue paths compare with
		// crystalFree.
		if (m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			if(button_called)
				return;
			button_called = true;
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
			// A blue shortfall here opens the same not-enough dialog as a red one.
			OpenDialog_GachaCrystalNotEnough();
		}
	}

	/// <summary>
	/// Starts the multi blue gacha.
	/// </summary>
	void StartMultiBlueGacha()
	{
		// Unlike the other start methods, the guard runs before the balance test. After a purchase
		// is sent, even a shortfall opens nothing.
		if(button_called)
			return;
		if (m_CrystalFreeNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			button_called = true;
			callback(multiCount, 2);
		}
		else
		{
			OpenDialog_GachaCrystalNotEnough();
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

	/// <summary>
	/// Raises the click blue crystal event.
	/// </summary>
	public void OnClick_BlueCrystal(){
		switch(gachaType){
		case GachaType.SINGLE:
			StartSingleBlueGacha();
			break;

		case GachaType.MULTI:
			StartMultiBlueGacha();
			break;

		// Special takes the multi purchase path and sends multiCount pulls.
		case GachaType.SPECIAL:
			StartMultiBlueGacha();
			break;
		}
	}
	/// <summary>
	/// Raises the click red crystal event.
	/// </summary>
	public void OnClick_RedCrystal(){
		switch(gachaType){
		case GachaType.SINGLE:
			StartSingleRedGacha();
			break;
			
		case GachaType.MULTI:
			StartMultiRedGacha();
			break;
			
		case GachaType.SPECIAL:
			StartMultiRedGacha();
			break;
		}
	}

	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		// Closing goes through FadeOut, which runs the base back-button handling inside a
		// coroutine.
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	
	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
