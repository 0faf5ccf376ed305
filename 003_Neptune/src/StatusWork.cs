using System;
using UnityEngine;

/// <summary>
/// ステータス画面の作業データ
/// </summary>
public class StatusWork : RsSingleton<StatusWork>
{
	/// <summary>
	/// The screens set TYPE_REGULAR and check for TYPE_NORMAL, so the two are the same mode.
	/// </summary>
	public enum eMystatusMode
	{
		TYPE_NORMAL		= 0,
		TYPE_REGULAR	= TYPE_NORMAL,
		TYPE_COLOSSEUM,
		TYPE_QUEST,
	}

	/// <summary>
	/// One above the zero-based menu index; 0 is no menu.
	/// </summary>
	public enum eMystatusMenu
	{
		TYPE_JOB	= 1,
		TYPE_EQUIP,
		TYPE_MAT,
	}

	public enum eEquipPage
	{
		PAGE_TOP,
		PAGE_EDIT,
		PAGE_BULK,
	}

	public eMystatusMode currentSelectMode;
	public eMystatusMenu currentSelectType;
	public eEquipPage currentEquipPage;

	public DeckEditData deckEditData = new DeckEditData();
	public JobEditData jobEditData = new JobEditData();
	public AbilityEditData abilityEditData = new AbilityEditData();
	public JobSortSettingData JobSortSettingData = new JobSortSettingData();

	public bool isFromTop;
	public bool isFromRaid;
	public bool isFromGvg;
	public bool IsFromBattleLeague;

	/// <summary>
	/// Shown once when the deck screen opens, then cleared.
	/// </summary>
	public string noticeText = string.Empty;

	public Action RefleshCallback;
}
