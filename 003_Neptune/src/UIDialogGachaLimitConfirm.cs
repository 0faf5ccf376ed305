/*
 * Confirmation dialog for a limited gacha draw. When shown, it fills the single or multi layout
 * with the player's two crystal balances, the cost of the draw and a title picked by theme id. A
 * red or blue button press then becomes one callback call. The caller sets m_IsMulti,
 * m_gachaThemeId and callback before showing the dialog. Each press compares the cost with the
 * matching balance and opens the not-enough dialog when it is short.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGachaLimitConfirm : UIDialog
{
	[SerializeField]
	private UICompositeToggle toggleMultiGachaText;
	[SerializeField]
	private UILabel CrystalFreeNum;
	[SerializeField]
	private UILabel CrystalNum;
	[SerializeField]
	private UILabel MultiCrystalFreeNum;
	[SerializeField]
	private UILabel MultiCrystalNum;
	[SerializeField]
	private UILabel labelTitleSingle;
	[SerializeField]
	private UILabel labelTitleMulti;
	[SerializeField]
	private UILabel SingleCrystalBlueUseNum;
	[SerializeField]
	private UILabel SingleCrystalRedUseNum;
	[SerializeField]
	private UILabel MultiCrystalBlueUseNum;
	[SerializeField]
	private UILabel MultiCrystalRedUseNum;
	[HideInInspector]
	public Action<int, int> callback;
	[HideInInspector]
	public UIDialogGachaLimitConfirm.DialogType dialogType;
	[HideInInspector]
	public bool m_IsMulti;
	[HideInInspector]
	public int m_gachaThemeId;
	/// <summary>
	/// Set on the first accepted press and never cleared here, so one dialog instance invokes
	/// callback at most once.
	/// </summary>
	private bool button_called;
	private int multiCount = 10;
	/// <summary>
	/// Per-draw prices for the blue (crystalFree) and red (crystal) buttons. A multi draw costs the
	/// price times multiCount, which is 5 × 10 = 50 with these defaults.
	/// </summary>
	private int m_CrystalFreeNum = 5;
	private int m_CrystalNum = 5;

	public UIDialogGachaLimitConfirm()
	{
	}

	protected override void OnShown()
	{
		this.SetView();
		base.OnShown();
	}

	private void SetView()
	{
		// Index 1 of the root toggle selects the multi layout and 0 the single one. Only the
		// labels of the active layout are written.
		if (this.m_IsMulti)
		{
			base.GetComponent<UICompositeToggle>().SetIndexValue(1);
			this.MultiCrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
			this.MultiCrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(1);
			// Shows the total rather than the unit price: with the defaults, 5 × 10 renders as 50
			// followed by the counter suffix.
			this.MultiCrystalRedUseNum.text = (this.m_CrystalNum * this.multiCount).ToString() + "個";
			this.MultiCrystalBlueUseNum.text = (this.m_CrystalFreeNum * this.multiCount).ToString() + "個";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : true");
		}
		else
		{
			base.GetComponent<UICompositeToggle>().SetIndexValue(0);
			this.CrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
			this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
			base.gameObject.GetComponent<UICompositeToggle>().SetIndexValue(0);
			this.SingleCrystalRedUseNum.text = this.m_CrystalNum.ToString() + "個";
			this.SingleCrystalBlueUseNum.text = this.m_CrystalFreeNum.ToString() + "個";
			LogHelper.Log("AvalonGacha : Confirm : m_IsMulti : false");
		}
		// Theme 9 gets one title text, and any other id (an unset 0 included) gets the other.
		switch (this.m_gachaThemeId)
		{
			case 9:
				if (!this.m_IsMulti)
				{
					this.labelTitleSingle.text = "リミットガチャ\u3000光篇";
				}
				else
				{
					this.labelTitleMulti.text = "リミットガチャ\u3000光篇";
				}
				break;
			default:
				if (!this.m_IsMulti)
				{
					this.labelTitleSingle.text = "リミットガチャ\u3000闇篇";
				}
				else
				{
					this.labelTitleMulti.text = "リミットガチャ\u3000闇篇";
				}
				break;
		}
	}

	private void StartSingleRedGacha()
	{
		// The balance test runs before the latch, so a press that cannot be afforded still opens
		// the not-enough dialog even after a draw was accepted.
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
		// The multi cost is compared as a whole: with 49 crystals and the default 5 × 10 = 50, the
		// draw is refused.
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
	/// The base close runs on the coroutine's first step, and one frame passes before the coroutine
	/// ends.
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
