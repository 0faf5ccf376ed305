/*
 * Offers a choice between making a guild, browsing recommended guilds or deciding later. The
 * tutorial flag and finishCallback given to Boot are passed on to whichever dialog comes next.
 * While this dialog has focus, the behind alpha is cleared, and both forward buttons reset it
 * before requesting their dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildSelectGuildJoin : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	/* 
	 * 結果を返すためのフィールド
	 */
	private System.Action finishCallback;
	private bool isTutorial;

	protected override IEnumerator Init()
	{
		canvas.CanvasIn();
		yield break;
	}

	/// <summary>
	/// Must run before the later button is tapped, since FadeOut calls finishCallback with no null
	/// check.
	/// </summary>
	public void Boot(bool isTutorial, System.Action finishCallback)
	{
		this.isTutorial = isTutorial;
		this.finishCallback = finishCallback;
	}

	//	ダイアログ表示
	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
	}

	protected override void OnFocusIn()
	{
		base.OnFocusIn();

		RsGUIManager.ClearBehindCurrentAlpha(); // 一度背面非表示にした
	}

	private void OnClick_MakeGuild()
	{
		RsGUIManager.ResetBehindCurrentAlpha(); // 背面を非表示に戻す

		UIDialogGuildMake _dialog = RsGUIManager.ReqDialog<UIDialogGuildMake>("Guild/UIDialogGuildMake");
		_dialog.Boot(this.isTutorial, this.finishCallback);
	}

	/**
	 * おすすめギルド画面へ
	 */
	private void OnClick_Recommend()
	{
		RsGUIManager.ResetBehindCurrentAlpha(); // 背面を非表示に戻す
		masterDataManager.guildWork.isRecommendSearch = true; // おすすめ画面へ
		UIDialogGuildSearchResult _dialog = RsGUIManager.ReqDialog<UIDialogGuildSearchResult>("Guild/UIDialogGuildSearchResult");
		_dialog.BootAsTutorial(this.finishCallback);
	}

	private void OnClick_Late()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		// finishCallback runs only after the fade out and the base close.
		base.OnClick_BackButton();
		this.finishCallback(); 
	}
}
