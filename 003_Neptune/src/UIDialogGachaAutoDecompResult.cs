/*
 * Shows the mana just gained next to the player's current mana, and closes through the base
 * dialog's back handling one coroutine step later.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using UnityEngine;

public class UIDialogGachaAutoDecompResult : UIDialog
{
	[SerializeField]
	private UILabel labelMana;

	[SerializeField]
	private UILabel labelTotalMana;

	[HideInInspector]
	public int manaNum;

	protected override void OnShown()
	{
		// manaNum must be set before the dialog is shown, because the labels are filled only here
		// and before base.OnShown runs.
		this.SetView();
		base.OnShown();
	}

	private void SetView()
	{
		this.labelMana.text = "マナ ×[ffd400]" + NumberDisp.Instance.ConvNum(this.manaNum, 12, true, false) + "[-]";
		uUserStatusData userStatus = (masterDataManager.Instance.UserStatus != null) ? masterDataManager.Instance.UserStatus.playerInfo : null;
		this.labelTotalMana.text = "（所持：" + NumberDisp.Instance.ConvNum(userStatus.gamemoney, 12, true, false) + "）";
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		base.OnClick_BackButton();
		yield return null;
	}
}
