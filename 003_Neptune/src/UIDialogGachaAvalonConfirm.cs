/*
 * Confirms a single or ten-pull draw on gacha theme 4, paid with either red or blue crystals.
 * SetView reads both per-pull prices, shows the balances and the cost for the chosen mode, and
 * marks each currency as short when the balance is too low. Tapping a currency either hands the
 * pull count and a currency code to callback, at most once per dialog instance, or opens a
 * not-enough or exchange dialog. m_IsMulti, m_gachaTryNum and callback must be set before the
 * dialog is shown.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaAvalonConfirm : UIDialog
{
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

	[SerializeField]
	private UICompositeToggle ToggleButtonType;

	[SerializeField]
	private UICompositeToggle SingleCrystalBlueText;

	[SerializeField]
	private UICompositeToggle SingleCrystalRedText;

	[SerializeField]
	private UICompositeToggle MultiCrystalBlueText;

	[SerializeField]
	private UICompositeToggle MultiCrystalRedText;

	[SerializeField]
	private UICompositeToggle SingleCrystalBlueBtn;

	[SerializeField]
	private UICompositeToggle SingleCrystalRedBtn;

	[SerializeField]
	private UICompositeToggle MultiCrystalBlueBtn;

	[SerializeField]
	private UICompositeToggle MultiCrystalRedBtn;

	[SerializeField]
	private UICanvasWidgetBase Canvas;

	/// <summary>
	/// Chooses the ten-pull costs, layout and handlers instead of the single-pull ones.
	/// </summary>
	public bool m_IsMulti;

	/// <summary>
	/// Selects the TextToggle variant: 0 and 1 share the first, 2 gets the second, and any other
	/// value, negative ones included, gets the third.
	/// </summary>
	public int m_gachaTryNum;

	/// <summary>
	/// Receives (pull count, currency code), where 1 is red crystal and 2 is blue; for example, a
	/// ten-pull paid in blue calls callback(10, 2).
	/// </summary>
	public Action<int, int> callback;

	private int m_CrystalFreeNum;

	private int m_CrystalNum;

	/// <summary>
	/// This is set on the first accepted pull and never cleared here, so later taps that pass the
	/// balance check do nothing.
	/// </summary>
	private bool button_called;

	/// <summary>
	/// This is the multiplier for ten-pull costs: a price of 50 makes the ten-pull cost 500.
	/// </summary>
	private int multiCount = 10;

	protected override IEnumerator Init()
	{
		// The canvas is put in place during Init, and OnShown fades it in later.
		this.Canvas.CanvasIn();
		yield return null;
		yield break;
	}

	protected override void OnReload()
	{
		base.OnReload();
	}

	protected override void OnShown()
	{
		// base.OnShown runs first, then prices and balances are read fresh, and only then does the
		// canvas fade in.
		base.OnShown();
		this.SetView();
		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	private void SetView()
	{
		// The red price goes to m_CrystalNum and the blue price to m_CrystalFreeNum. Every check
		// below compares them with crystal and crystalFree respectively.
		this.m_CrystalNum = masterDataManager.Instance.GetGachaThemePriceTypeData(4, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;
		this.m_CrystalFreeNum = masterDataManager.Instance.GetGachaThemePriceTypeData(4, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL).Price;
		switch (this.m_gachaTryNum)
		{
		case 0:
		case 1:
			this.TextToggle.SetIndexValue(0);
			break;
		case 2:
			this.TextToggle.SetIndexValue(1);
			break;
		default:
			this.TextToggle.SetIndexValue(2);
			break;
		}
		this.CrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
		this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
		if (this.m_IsMulti)
		{
			this.ChangeButtonColorMulti();
			this.ToggleButtonType.SetIndexValue(1);
			// A toggle on the dialog's own object is switched to the same index as
			// ToggleButtonType, so that object must carry a UICompositeToggle.
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(1);
			this.MultiCrystalRedUseNum.text = NumberDisp.Instance.ConvNum(this.m_CrystalNum * this.multiCount, 3, false, false);
			this.MultiCrystalBlueUseNum.text = NumberDisp.Instance.ConvNum(this.m_CrystalFreeNum * this.multiCount, 3, false, false);
			this.LabelInfoText.text = "10連ガチャをまわしますか？";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : true");
		}
		else
		{
			this.ChangeButtonColorSingle();
			this.ToggleButtonType.SetIndexValue(0);
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(0);
			this.SingleCrystalRedUseNum.text = NumberDisp.Instance.ConvNum(this.m_CrystalNum, 3, false, false);
			this.SingleCrystalBlueUseNum.text = NumberDisp.Instance.ConvNum(this.m_CrystalFreeNum, 3, false, false);
			this.LabelInfoText.text = "1連ガチャをまわしますか？";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : false");
		}
	}

	private void ChangeButtonColorSingle()
	{
		LogHelper.Log("AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystalFree : " + masterDataManager.Instance.UserStatus.playerInfo.crystalFree);
		// booleanValue true marks a currency as short. A price equal to the balance counts as
		// affordable: price 30 with 30 blue crystals leaves all three toggles false.
		if (this.m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			this.SingleCrystalBlueUseNum.GetComponent<UICompositeToggle>().booleanValue = false;
			this.SingleCrystalBlueText.booleanValue = false;
			this.SingleCrystalBlueBtn.booleanValue = false;
		}
		else
		{
			this.SingleCrystalBlueUseNum.GetComponent<UICompositeToggle>().booleanValue = true;
			this.SingleCrystalBlueText.booleanValue = true;
			this.SingleCrystalBlueBtn.booleanValue = true;
		}
		LogHelper.Log("AvalonGacha : masterDataManager.Instance.UserStatus.playerInfo.crystal : " + masterDataManager.Instance.UserStatus.playerInfo.crystal);
		if (this.m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			this.SingleCrystalRedUseNum.GetComponent<UICompositeToggle>().booleanValue = false;
			this.SingleCrystalRedText.booleanValue = false;
			this.SingleCrystalRedBtn.booleanValue = false;
		}
		else
		{
			this.SingleCrystalRedUseNum.GetComponent<UICompositeToggle>().booleanValue = true;
			this.SingleCrystalRedText.booleanValue = true;
			this.SingleCrystalRedBtn.booleanValue = true;
		}
	}

	private void ChangeButtonColorMulti()
	{
		// This compares the whole ten-pull cost, price times multiCount, with the balance. With
		// price 30 and 250 crystals, 300 exceeds 250, so the currency is marked short.
		if (this.m_CrystalFreeNum * this.multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			this.MultiCrystalBlueUseNum.GetComponent<UICompositeToggle>().booleanValue = false;
			this.MultiCrystalBlueText.booleanValue = false;
			this.MultiCrystalBlueBtn.booleanValue = false;
		}
		else
		{
			this.MultiCrystalBlueUseNum.GetComponent<UICompositeToggle>().booleanValue = true;
			this.MultiCrystalBlueText.booleanValue = true;
			this.MultiCrystalBlueBtn.booleanValue = true;
		}
		if (this.m_CrystalNum * this.multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			this.MultiCrystalRedUseNum.GetComponent<UICompositeToggle>().booleanValue = false;
			this.MultiCrystalRedText.booleanValue = false;
			this.MultiCrystalRedBtn.booleanValue = false;
		}
		else
		{
			this.MultiCrystalRedUseNum.GetComponent<UICompositeToggle>().booleanValue = true;
			this.MultiCrystalRedText.booleanValue = true;
			this.MultiCrystalRedBtn.booleanValue = true;
		}
	}

	private void StartSingleRedGacha()
	{
		// The balance is checked before button_called, so a short balance still opens the
		// not-enough dialog even after a pull was sent.
		if (this.m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			if (this.button_called)
			{
				return;
			}
			this.button_called = true;
			this.callback(1, 1);
		}
		else
		{
			this.OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void StartMultiRedGacha()
	{
		if (this.m_CrystalNum * this.multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			if (this.button_called)
			{
				return;
			}
			this.button_called = true;
			this.callback(this.multiCount, 1);
		}
		else
		{
			this.OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void StartSingleBlueGacha()
	{
		if (this.m_CrystalFreeNum <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			if (this.button_called)
			{
				return;
			}
			this.button_called = true;
			this.callback(1, 2);
		}
		else
		{
			// No callback is passed to the exchange dialog, so nothing here redraws the balances
			// or button states after an exchange.
			UISupporter.ReqDialogExchangeBlueToRed(null);
		}
	}

	private void StartMultiBlueGacha()
	{
		if (this.m_CrystalFreeNum * this.multiCount <= masterDataManager.Instance.UserStatus.playerInfo.crystalFree)
		{
			if (this.button_called)
			{
				return;
			}
			this.button_called = true;
			this.callback(this.multiCount, 2);
		}
		else
		{
			UISupporter.ReqDialogExchangeBlueToRed(null);
		}
	}

	private void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaCrystalNotEnough", true, null, null, false);
	}

	public void OnClick_BlueCrystal()
	{
		if (this.m_IsMulti)
		{
			this.StartMultiBlueGacha();
		}
		else
		{
			this.StartSingleBlueGacha();
		}
	}

	public void OnClick_RedCrystal()
	{
		if (this.m_IsMulti)
		{
			this.StartMultiRedGacha();
		}
		else
		{
			this.StartSingleRedGacha();
		}
	}

	public override void OnClick_BackButton()
	{
		// Closing goes through a coroutine that runs the base back handling and then yields one
		// frame.
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
