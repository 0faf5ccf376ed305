/*
 * Confirmation panel for a limited gacha: SetView shows the player's crystal and free crystal
 * balances and the cost in each, multiplied by ten for a multi draw.
 */
using System;
using UnityEngine;

public class UIPartsGachaLimitConfirm : UIParts
{
	public void SetView(bool _IsMulti)
	{
		this.CrystalNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystal, 4, false, false);
		this.CrystalFreeNum.text = NumberDisp.Instance.ConvNum(masterDataManager.Instance.UserStatus.playerInfo.crystalFree, 4, false, false);
		if (_IsMulti)
		{
			// Both per-draw costs are 5, so a multi draw shows "50個" and a single draw "5個".
			this.CrystalRedUseNum.text = (this.m_CrystalNum * 10).ToString() + "個";
			this.CrystalBlueUseNum.text = (this.m_CrystalFreeNum * 10).ToString() + "個";
		}
		else
		{
			this.CrystalRedUseNum.text = this.m_CrystalNum.ToString() + "個";
			this.CrystalBlueUseNum.text = this.m_CrystalFreeNum.ToString() + "個";
		}
	}

	[SerializeField]
	private UILabel CrystalFreeNum;

	[SerializeField]
	private UILabel CrystalNum;

	[SerializeField]
	private UILabel CrystalBlueUseNum;

	[SerializeField]
	private UILabel CrystalRedUseNum;

	[HideInInspector]
	public Action<int, int> callback;

	[HideInInspector]
	public bool m_IsInitial = true;

	private int m_CrystalFreeNum = 5;

	private int m_CrystalNum = 5;
}
