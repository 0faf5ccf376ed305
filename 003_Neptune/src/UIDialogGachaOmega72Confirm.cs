/*
 * Confirms a gacha draw paid in crystal or crystalFree. When shown, it switches between the single
 * and multi layouts, shows both balances and the draw cost, and sets the button-type toggle to
 * match. A red or blue press checks the cost against the matching balance. It either opens the
 * not-enough dialog or reports the draw through callback, once per dialog instance. The caller
 * assigns m_IsMulti and callback before showing it.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaOmega72Confirm : UIDialog
{
	[SerializeField]
	private UICompositeToggle TextToggle;

	[SerializeField]
	private UILabel CrystalFreeNum;

	[SerializeField]
	private UILabel CrystalNum;

	[SerializeField]
	private UILabel MultiCrystalFreeNum;

	[SerializeField]
	private UILabel MultiCrystalNum;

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
	/// Receives (draw count, currency kind). The count is 1 or multiCount; the kind is 1 for the
	/// crystal balance and 2 for crystalFree. It must be assigned before a press, since it is
	/// invoked without a null check.
	/// </summary>
	[HideInInspector]
	public Action<int, int> callback;

	[HideInInspector]
	public UIDialogGachaOmega72Confirm.DialogType dialogType;

	[HideInInspector]
	public bool m_IsMulti;

	/// <summary>
	/// Latched to true by the first accepted press and never reset here, which blocks a second
	/// callback from repeated taps.
	/// </summary>
	private bool button_called;

	private int multiCount = 10;

	/// <summary>
	/// Unit prices for the blue and red buttons. A multi draw charges price × multiCount, 5 × 10 =
	/// 50 with the defaults.
	/// </summary>
	private int m_CrystalFreeNum = 5;

	private int m_CrystalNum = 5;

	public UIDialogGachaOmega72Confirm()
	{
	}

	protected override void OnShown()
	{
		this.SetView();
		base.OnShown();
	}

	private void SetView()
	{
		// The multi flag drives three things together: the root toggle, ToggleButtonType and which
		// pair of balance and cost labels is written.
		if (this.m_IsMulti)
		{
			base.GetComponent<UICompositeToggle>().SetIndexValue(1);
			this.MultiCrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
			this.MultiCrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
			this.ToggleButtonType.SetIndexValue(1);
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(1);
			// The labels show the total cost: with the defaults, 50 for the multi layout and 5 for
			// the single one, each followed by the counter suffix.
			this.MultiCrystalRedUseNum.text = (this.m_CrystalNum * this.multiCount).ToString() + "個";
			this.MultiCrystalBlueUseNum.text = (this.m_CrystalFreeNum * this.multiCount).ToString() + "個";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : true");
		}
		else
		{
			base.GetComponent<UICompositeToggle>().SetIndexValue(0);
			this.CrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
			this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
			this.ToggleButtonType.SetIndexValue(0);
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(0);
			this.SingleCrystalRedUseNum.text = this.m_CrystalNum.ToString() + "個";
			this.SingleCrystalBlueUseNum.text = this.m_CrystalFreeNum.ToString() + "個";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : false");
		}
	}

	private void StartSingleRedGacha()
	{
		// The affordability check comes before the latch, so an unaffordable press opens the
		// not-enough dialog even after a draw was accepted.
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
		// The full multi cost must fit: 49 crystals against 5 × 10 = 50 is refused, while 50 is
		// accepted.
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
			this.OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void StartMultiBlueGacha()
	{
		// The same whole-cost rule applies to the crystalFree balance.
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
			this.OpenDialog_GachaCrystalNotEnough();
		}
	}

	private void OpenDialog_GachaCrystalNotEnough()
	{
		RsGUIManager.ReqDialog("Gacha/UIDialogGachaCrystalNotEnough", true, null, null, false);
	}

	/// <summary>
	/// The blue button routes to the crystalFree draws, and OnClick_RedCrystal routes to the
	/// crystal draws. m_IsMulti picks the count.
	/// </summary>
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
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	/// <summary>
	/// The base close runs on the coroutine's first step, followed by one frame's wait.
	/// </summary>
	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}

	[HideInInspector]
	public enum DialogType
	{
		single,
		first,
		second,
		everydayFirst
	}
}
