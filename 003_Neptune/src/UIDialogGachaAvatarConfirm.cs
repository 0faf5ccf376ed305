/*
 * Confirms a single or ten-pull draw on the theme in m_gachaThemeId, paid with red or blue
 * crystals, and also shows a rate percentage. Prices, balances and the button states are built in
 * SetView the same way as in UIDialogGachaAvalonConfirm. Before an accepted pull reaches callback,
 * the panel is made transparent and the input barrier is moved behind nodeParent. On a blue
 * shortfall, the exchange dialog gets UpdateCallback, which redraws this dialog and then notifies
 * updateCallback.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaAvatarConfirm : UIDialog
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
	private UILabel labelRateNum;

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
	/// The value is shown as-is with a percent sign, so 5 displays as 5%.
	/// </summary>
	[HideInInspector]
	public int m_rateNum;

	/// <summary>
	/// Selects the theme whose red and blue prices SetView reads, so it must be valid before
	/// OnShown.
	/// </summary>
	[HideInInspector]
	public int m_gachaThemeId;

	[HideInInspector]
	public bool m_IsMulti;

	[HideInInspector]
	public int m_gachaTryNum;

	/// <summary>
	/// Receives (pull count, currency code), where 1 is red and 2 is blue; a single red pull calls
	/// callback(1, 1).
	/// </summary>
	[HideInInspector]
	public Action<int, int> callback;

	/// <summary>
	/// This is optional. It is invoked only after the exchange dialog reports back and SetView has
	/// run again.
	/// </summary>
	public Action updateCallback;

	private int m_CrystalFreeNum;

	private int m_CrystalNum;

	/// <summary>
	/// This is set on the first accepted pull and never cleared, so repeated taps cannot send the
	/// callback twice.
	/// </summary>
	private bool button_called;

	/// <summary>
	/// This is the ten-pull cost multiplier: a blue price of 25 makes the ten-pull cost 250.
	/// </summary>
	private int multiCount = 10;

	protected override IEnumerator Init()
	{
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
		// base.OnShown runs first, then the view is built from the current prices and balances,
		// and then the canvas fades in.
		base.OnShown();
		this.SetView();
		RsUtil.StartCoroutineSafe(this, this.Canvas.FadeIn(false));
	}

	private void SetView()
	{
		this.m_CrystalNum = masterDataManager.Instance.GetGachaThemePriceTypeData(this.m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.RED_CRYSTAL).Price;
		this.m_CrystalFreeNum = masterDataManager.Instance.GetGachaThemePriceTypeData(this.m_gachaThemeId, GachaThemePriceTypeData.ASSET_VALUE.BLUE_CRYSTAL).Price;
		this.labelRateNum.text = this.m_rateNum + "%";
		this.CrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
		this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
		if (this.m_IsMulti)
		{
			this.ChangeButtonColorMulti();
			this.ToggleButtonType.SetIndexValue(1);
			// A UICompositeToggle on this dialog's own object is switched along with
			// ToggleButtonType, so the object must carry one.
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
		// A currency counts as affordable when its price does not exceed the balance. With price
		// 30 and 29 blue crystals, the three blue toggles are set true.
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
		// This tests price times multiCount. With a red price of 30 and 250 crystals, 300 exceeds
		// 250, so the red ten-pull is marked short.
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
		// The balance is checked before the guard, so a short balance still opens the not-enough
		// dialog after a pull was already sent.
		if (this.m_CrystalNum <= masterDataManager.Instance.UserStatus.playerInfo.crystal)
		{
			if (this.button_called)
			{
				return;
			}
			this.button_called = true;
			// The dialog is hidden by alpha instead of being closed, and the barrier behind the
			// current dialog is swapped for one behind nodeParent before the callback takes over.
			base.GetComponent<UIPanel>().alpha = 0f;
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);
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
			base.GetComponent<UIPanel>().alpha = 0f;
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);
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
			base.GetComponent<UIPanel>().alpha = 0f;
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);
			this.callback(1, 2);
		}
		else
		{
			// The exchange dialog is given UpdateCallback, so prices, balances and button states
			// here are redrawn when it reports back.
			UISupporter.ReqDialogExchangeBlueToRed(new Action(this.UpdateCallback));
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
			base.GetComponent<UIPanel>().alpha = 0f;
			RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.BehindCurrent);
			RsGUIManager.ShowBarrierBehindTarget(false, null, this.nodeParent);
			this.callback(this.multiCount, 2);
		}
		else
		{
			UISupporter.ReqDialogExchangeBlueToRed(new Action(this.UpdateCallback));
		}
	}

	private void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaCrystalNotEnough", true, null, null, false);
	}

	private void UpdateCallback()
	{
		// SetView rereads balances and reapplies the affordability toggles before the outside
		// listener is told.
		this.SetView();
		if (this.updateCallback != null)
		{
			this.updateCallback();
		}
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
