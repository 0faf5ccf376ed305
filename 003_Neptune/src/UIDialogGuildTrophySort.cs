/*
 * Edits the trophy list filter and sort settings kept in
 * masterDataManager.guildWork.TrophySortSettingData. Init copies those settings into the toggles,
 * and each click handler writes its change straight back to that shared data, so a change stays
 * even when the dialog is closed with the back button. Toggle state is inverted: a toggle whose
 * booleanValue is false marks a filter setting that is true, or the chosen sort. The exec button
 * closes the dialog and calls CallBack once.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDialogGuildTrophySort : UIDialog
{
	[SerializeField] 
	private UICanvasWidgetBase canvas;
	
	// グレード
	[Header("絞り込み:グレード")]
	[SerializeField] private UICompositeToggle toggleGradePlatina;
	[SerializeField] private UICompositeToggle toggleGradeGold;
	[SerializeField] private UICompositeToggle toggleGradeSilver;
	[SerializeField] private UICompositeToggle toggleGradeBronze;
	
	// 種類
	[Header("絞り込み:種類")]
	[SerializeField] private UICompositeToggle toggleTypeRareRaid;
	[SerializeField] private UICompositeToggle toggleTypeGuildBattle;
	[SerializeField] private UICompositeToggle toggleTypeSelection;
	[SerializeField] private UICompositeToggle toggleTypeSubjugation;
	

	
	// 並び替え
	[Header("並び替え")]
	[SerializeField] private UICompositeToggle toggleDescGetDate;	// 新しい入手順
	[SerializeField] private UICompositeToggle toggleAscGetDate;	// 古い入手順
	[SerializeField] private UICompositeToggle toggleDescGrade;		// グレード降順
	[SerializeField] private UICompositeToggle toggleAscGrade;		// グレード昇順

	/// <summary>
	/// Called by OnClick_ExecSort and then cleared, so a second exec tap does not call it again.
	/// </summary>
	public System.Action CallBack;

	// ダイアログ初期化
	protected override IEnumerator Init()
	{
		canvas.CanvasIn();

		// フィルタrリング
		toggleGradePlatina.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.gradePlatina;
		toggleGradeGold.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.gradeGold;
		toggleGradeSilver.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.gradeSilver;
		toggleGradeBronze.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.gradeBronze;
		toggleTypeRareRaid.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.typeRareRaid;
		toggleTypeGuildBattle.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.typeGuildBattle;
		toggleTypeSelection.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.typeSelection;
		toggleTypeSubjugation.booleanValue = !masterDataManager.guildWork.TrophySortSettingData.typeSubjugation;
		
		// 並び替え
		if(masterDataManager.guildWork.TrophySortSettingData.sortType == TrophySortType.TypeGetDateDesc)
		{
			toggleDescGetDate.booleanValue = false;		// 新しい入手順
			toggleAscGetDate.booleanValue = true;		// 古い入手順
			toggleDescGrade.booleanValue= true;			// グレード降順
			toggleAscGrade.booleanValue = true;			// グレード昇順
		}
		else if(masterDataManager.guildWork.TrophySortSettingData.sortType == TrophySortType.TypeGetDateAsc)
		{
			toggleDescGetDate.booleanValue = true;		// 新しい入手順
			toggleAscGetDate.booleanValue = false;		// 古い入手順
			toggleDescGrade.booleanValue= true;			// グレード降順
			toggleAscGrade.booleanValue = true;			// グレード昇順
		}
		else if(masterDataManager.guildWork.TrophySortSettingData.sortType == TrophySortType.TypeGradeDesc)
		{
			toggleDescGetDate.booleanValue = true;		// 新しい入手順
			toggleAscGetDate.booleanValue = true;		// 古い入手順
			toggleDescGrade.booleanValue= false;		// グレード降順
			toggleAscGrade.booleanValue = true;			// グレード昇順
		}
		else if(masterDataManager.guildWork.TrophySortSettingData.sortType == TrophySortType.TypeGradeAsc)
		{
			toggleDescGetDate.booleanValue = true;		// 新しい入手順
			toggleAscGetDate.booleanValue = true;		// 古い入手順
			toggleDescGrade.booleanValue= true;			// グレード降順
			toggleAscGrade.booleanValue = false;		// グレード昇順
		}
		
		yield break;
	}

	// ダイアログ表示
	protected override void OnShown()
	{
		base.OnShown();

		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	/**
	 * ダイアログ表示アニメーション
	 */
	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	//	ダイアログタップで非表示
	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	private IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));

		base.OnClick_BackButton();
	}

	private void OnClick_ExecSort()
	{
		// CallBack is invoked right after the fade out is started, not from the FadeOut coroutine.
		OnClick_BackButton();

		if (CallBack != null)
		{
			CallBack();
			CallBack = null;
		}
	}

	private void OnClick_GradePlatina()
	{
		// The toggle is flipped first, then the negated new value is stored, so the setting always
		// equals the negated toggle; for example, a toggle going from false to true stores
		// gradePlatina false.
		toggleGradePlatina.booleanValue = !toggleGradePlatina.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.gradePlatina = !toggleGradePlatina.booleanValue;
	}

	private void OnClick_GradeGold()
	{
		toggleGradeGold.booleanValue = !toggleGradeGold.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.gradeGold = !toggleGradeGold.booleanValue;
	}

	private void OnClick_GradeSilver()
	{
		toggleGradeSilver.booleanValue = !toggleGradeSilver.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.gradeSilver = !toggleGradeSilver.booleanValue;
	}

	private void OnClick_GradeBronze()
	{
		toggleGradeBronze.booleanValue = !toggleGradeBronze.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.gradeBronze = !toggleGradeBronze.booleanValue;
	}

	private void OnClick_TypeRareRaid()
	{
		// The type filters follow the same rule; for example, tapping a type toggle that shows
		// true sets it to false and stores typeRareRaid true.
		toggleTypeRareRaid.booleanValue = !toggleTypeRareRaid.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.typeRareRaid = !toggleTypeRareRaid.booleanValue;
	}

	private void OnClick_TypeGuildBattle()
	{
		toggleTypeGuildBattle.booleanValue = !toggleTypeGuildBattle.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.typeGuildBattle = !toggleTypeGuildBattle.booleanValue;
	}

	private void OnClick_TypeSelection()
	{
		toggleTypeSelection.booleanValue = !toggleTypeSelection.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.typeSelection = !toggleTypeSelection.booleanValue;
	}

	private void OnClick_TypeSubjugation()
	{
		toggleTypeSubjugation.booleanValue = !toggleTypeSubjugation.booleanValue;
		masterDataManager.guildWork.TrophySortSettingData.typeSubjugation = !toggleTypeSubjugation.booleanValue;
	}

	/** 新しい入手順 */
	private void OnClick_DescGetDate()
	{
		// The sort type is stored first, then only this button's toggle is set false, so the four
		// sort toggles act as a single choice; the other three sort handlers differ only in which
		// type and toggle they pick.
		masterDataManager.guildWork.TrophySortSettingData.sortType = TrophySortType.TypeGetDateDesc;		
		
		// 新しい入手順
		toggleDescGetDate.booleanValue = false;		// 新しい入手順
		toggleAscGetDate.booleanValue = true;		// 古い入手順
		toggleDescGrade.booleanValue = true;		// グレード降順
		toggleAscGrade.booleanValue = true;			// グレード昇順
	}

	/** 古い入手順 */
	private void OnClick_AscGetDate()
	{
		masterDataManager.guildWork.TrophySortSettingData.sortType = TrophySortType.TypeGetDateAsc;
		
		toggleDescGetDate.booleanValue = true;										// 新しい入手順
		toggleAscGetDate.booleanValue = false;										// 古い入手順
		toggleDescGrade.booleanValue = true;										// グレード降順
		toggleAscGrade.booleanValue = true;											// グレード昇順
	}

	/** グレード降順 */
	private void OnClick_DescGrade()
	{
		masterDataManager.guildWork.TrophySortSettingData.sortType = TrophySortType.TypeGradeDesc;
		
		toggleDescGetDate.booleanValue = true;			// 新しい入手順
		toggleAscGetDate.booleanValue = true;			// 古い入手順
		toggleDescGrade.booleanValue = false;			// グレード降順
		toggleAscGrade.booleanValue = true;				// グレード昇順
	}

	/** グレード昇順 */
	private void OnClick_AscGrade()
	{
		masterDataManager.guildWork.TrophySortSettingData.sortType = TrophySortType.TypeGradeAsc;
		
		toggleDescGetDate.booleanValue = true;			// 新しい入手順
		toggleAscGetDate.booleanValue = true;			// 古い入手順
		toggleDescGrade.booleanValue = true;		// グレード降順
		toggleAscGrade.booleanValue = false;			// グレード昇順
	}
	
}
