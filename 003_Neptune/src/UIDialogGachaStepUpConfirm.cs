/*
 * Confirms one step of a step-up gacha paid with red crystals. The opener calls Boot to set the
 * last-step toggle and the bonus labels. OnShown then runs SetView, which picks the unit price by
 * gacha type, shows the balance, selects the button layout for stepId and shows the total cost.
 * Clicking the red button checks the balance and sends multiCount with currency code 1 to
 * callback, or opens the not-enough dialog.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;


public class UIDialogGachaStepUpConfirm : UIDialog {
	public UIScreenGachaStepUp.StepUpGachaType _stepUpGachaType;
	public int	stepId;
	[SerializeField]
	private UICompositeToggle	TextToggle;
	[SerializeField]
	private UILabel		CrystalNum;
	[SerializeField]
	private UILabel		SingleCrystalRedUseNum;
	[SerializeField]
	private UICompositeToggle	ToggleButtonType;	
	[SerializeField]
	private UICanvasWidgetBase	Canvas;
	[SerializeField]
	private UICompositeToggle	toggleLast;	
	[SerializeField]
	private List<UILabel>		labelBonusBlueCrystalList;
	
	public int	m_gachaTryNum;
	
	public System.Action<int, int>	callback;

	private int			m_CrystalNum;
	/// <summary>
	/// Pulls for this step, set by the opener. If it is left at 0, the displayed cost is 0.
	/// </summary>
	public int			multiCount;
	
	private bool		button_called;
	
	//---------------------------------------------------------------------------------------------
	protected override IEnumerator Init()
	{
		Canvas.CanvasIn();
		yield return null;
	}
	
	public void Boot(bool isLast, int bonusBlueCrystalNum)
	{
		toggleLast.booleanValue = isLast;
		// Every label in the list gets the same count.
		foreach (var item in labelBonusBlueCrystalList)
		{
			item.text = bonusBlueCrystalNum + "個";
		}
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
		// SSR reads price type 13, while SR and any other value fall through to price type 17.
		// TextToggle follows the same split: index 1 for SSR, 0 otherwise.
		switch(_stepUpGachaType)
		{
		case UIScreenGachaStepUp.StepUpGachaType.SSR:
			m_CrystalNum     = masterDataManager.Instance.GetGachaThemePriceTypeData(
				13,
				GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;
			TextToggle.SetIndexValue(1);
			break;
		case UIScreenGachaStepUp.StepUpGachaType.SR:
		default:
			m_CrystalNum     = masterDataManager.Instance.GetGachaThemePriceTypeData(
				17,
				GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;
			TextToggle.SetIndexValue(0);
			break;
		}

		CrystalNum.text		= NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4);

		ToggleButtonType.SetIndexValue(stepId);
		// The total cost is the unit price times multiCount, so a price of 50 with 10 pulls shows
		// 500.
		SingleCrystalRedUseNum.text	= NumberDisp.Instance.ConvNum(m_CrystalNum * multiCount, 3);
		
		LogHelper.Log ("StepUpGacha : m_CrystalNum : " 	+ m_CrystalNum);
		LogHelper.Log ("StepUpGacha : multiCount : " 		+ multiCount);
	}
	/// <summary>
	/// Multis the red gacha.
	/// </summary>
	void StartMultiRedGacha()
	{	
		if (m_CrystalNum * multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			// The guard comes after the balance test. Once a purchase is sent, further clicks that
			// can still afford it return silently.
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
	/// Opens the dialog_ gacha crystal not enough.
	/// </summary>
	void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog(
			"Gacha/UIDialogGachaCrystalNotEnough",
			true);
	}
	
	/// <summary>
	/// Raises the click red crystal event.
	/// </summary>						
	public void OnClick_RedCrystal(){
		StartMultiRedGacha();
	}

	/// <summary>
	/// Raises the click back button event.
	/// </summary>
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}
	
	IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
