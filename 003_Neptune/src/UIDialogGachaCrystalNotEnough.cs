/*
 * Shows the player's crystal balance and offers a route to the shop. SetView refreshes the label
 * on show, on reload and when the shop flow returns. Each refresh also calls Callback so the
 * opener can refresh.
 */
using System;
using System.Collections;
using MasterDataTable;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UIDialog gacha crystal not enough.
/// </summary>
public class UIDialogGachaCrystalNotEnough : UIDialog
{
	[SerializeField]
	UILabel CrystalNum;

	/// <summary>
	/// Callback
	/// 外部リソースの更新した際に呼ぶCallback。UIDialogGachaCommonConfirmのUpdateCallBackが呼ばれる
	/// </summary>
	public Action Callback;

	protected override void OnReload()
	{
		SetView();
		base.OnReload();
	}

	protected override void OnShown()
	{
		SetView();
		base.OnShown();
	}

	void SetView()
	{
		CrystalNum.text = NumberDisp.Instance.ConvNum(
			masterDataManager.Instance.UserStatus.playerInfo.crystal
			, 4
			, false
			, false
		);

		LogHelper.Log("AvalonGacha : crystal : " + masterDataManager.Instance.UserStatus.playerInfo.crystal);

		if ( Callback != null )
		{
			Callback();
		}
	}

	/// <summary>
	/// Hands SetView to the shop flow as its return handler, then closes at once through the base
	/// handler instead of the coroutine override.
	/// </summary>
	void OnClick_ToShop()
	{
		UISupporter.OnClick_ToShop(
			SetView
		);
		base.OnClick_BackButton();
	}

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
