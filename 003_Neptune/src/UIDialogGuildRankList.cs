/*
 * Shows a guild rank list dialog that fades its canvas in when shown and out before the base close
 * runs, and can open the rank notes dialog from a button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildRankList : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UITable listTable;

	private List<UIPartsGuildRankListItem> m_partsItem;

	//	ダイアログ表示
	protected override void OnShown()
	{
		// The fade is started before base.OnShown runs.
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn());

		base.OnShown();
	}

	//	ダイアログタップで非表示
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

	private void OnClick_ButtonNotes()
	{
		UIDialogGuildRankNotes _dialog = RsGUIManager.ReqDialog<UIDialogGuildRankNotes>("Guild/UIDialogGuildRankNotes");
	}
}
