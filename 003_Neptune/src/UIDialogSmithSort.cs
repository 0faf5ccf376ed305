/*
 * Card-sort settings dialog for the current card inventory, which is either attack or defense.
 * Init restores the saved dropdown indices for that kind from masterDataManager and runs each
 * dropdown handler once. The handlers turn the indices into a rarity/attribute/type filter in
 * toggleBitmask, plus a sort key and a direction flag. OnClick_SortStart applies the filter and
 * sort through masterDataManager.SetUserCardListSort, saves the four indices back for the same
 * kind, and closes the dialog. The start button does nothing until Init has finished.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIDialogSmithSort : UIDialog
{
	[SerializeField]
	private UICompactToggle toggleDeck;		// 0:全てのデッキ

	[SerializeField]
	private UIToggleGroup toggleBitmask;		// ビットマスクカスタム

	[SerializeField]
	private UIToggleGroup toggleSortingKey;	// ソート基準

	[SerializeField]
	private UIToggleGroup toggleOrder;		// ソート順序

	[SerializeField]
	private UILabel labelButtonLabel;			// "ON"

	#region 並び替え改修
	/// <summary>
	/// ドロップダウンボックス
	/// </summary>
	[SerializeField]
	private UIPopupList RarityToggle; 

	[SerializeField]
	private UIPopupList AttributeToggle; 

	[SerializeField]
	private UIPopupList JobTypeToggle; 

	[SerializeField]
	private UIPopupList AlignSeqToggle; 

	/// <summary>
	/// ドロップダウンボックスのテキスト
	/// </summary>
	[SerializeField]
	private UILabel RarityStr;

	[SerializeField]
	private UILabel AttributeStr;

	[SerializeField]
	private UILabel JobTypeStr;

	[SerializeField]
	private UILabel AlignSeqStr;
	#endregion

	#region 共通化ドロップダウンボックス
	/// <summary>
	/// 共通化実装によるドロップダウンボックス
	/// </summary>
	[SerializeField]
	private UICustomPopupList customRarity;

	[SerializeField]
	private UICustomPopupList customAttribute;

	[SerializeField]
	private UICustomPopupList customToggletype;

	[SerializeField]
	private UICustomPopupList customAlignSeq;
	#endregion

	/// <summary>
	/// Set by SetMasterSortValueToggleMenu: true for even menu indices and false for odd ones.
	/// CardlistSort passes it on as the last sort argument.
	/// </summary>
	private bool SortOder;
	/// <summary>
	/// Becomes true only after Init has finished. It gates OnClick_SortStart so the sort cannot run
	/// on half-restored state.
	/// </summary>
	private bool _isInitialize;

	public bool isDefense;
	/// <summary>
	/// Last selected index of each dropdown. OnClick_SortStart writes these back to
	/// masterDataManager under the attack or defense set, chosen by the current inventory kind.
	/// </summary>
	private int Rarity;
	private int Attribute;
	private int JobType;
	private int AlignSeq;

	/// <summary>
	/// Loads the saved indices into the custom popups before calling the handlers, because each
	/// handler reads valueIndex from its popup. Running the handlers rebuilds the bitmask and sort
	/// key from those restored values.
	/// </summary>
	protected override IEnumerator Init()
	{
		LogHelper.Log("==========bit display::: " + masterDataManager.attackCardSortBitDisplay);

		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			customRarity.valueIndex = masterDataManager.attackRarity;
			customAttribute.valueIndex = masterDataManager.attackAttribute;
			customToggletype.valueIndex = masterDataManager.attackJobType;
			customAlignSeq.valueIndex = masterDataManager.attackAlignSeq;
		}
		else
		{
			customRarity.valueIndex = masterDataManager.defenseRarity;
			customAttribute.valueIndex = masterDataManager.defenseAttribute;
			customToggletype.valueIndex = masterDataManager.defenseJobType;
			customAlignSeq.valueIndex = masterDataManager.defenseAlignSeq;
		}

		// ドロップダウンボックスのローカライズ対応
		Onclick_ToggleAttribute();
		Onclick_ToggleRarity();
		Onclick_ToggleType();
		Onclick_ToggleAlignSeq();

		// The flag is set one frame after the handlers run.
		yield return null;
		
		_isInitialize = true;
	}

	/// <summary>
	/// Sorts the current inventory kind using the bitmask filter, that kind's stored target sort
	/// key and SortOder.
	/// </summary>
	private void CardlistSort()
	{
		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			masterDataManager.SetUserCardListSort(CardData.eCardKind.ATTACK, false,
			    toggleBitmask.bitMaskValue,
			    masterDataManager.attackCardSortTargetSort,
			    SortOder);
		}
		else
		{
			masterDataManager.SetUserCardListSort(CardData.eCardKind.DEFENSE, false,
			    toggleBitmask.bitMaskValue,
			    masterDataManager.defenseCardSortTargetSort,
			    SortOder);
		}
	}

	/// <summary>
	/// Maps a menu index to a sort key and direction: key = index / 2 in the order below, and
	/// direction = whether the index is even. For example, 7 gives TypeCost with SortOder false.
	/// The key is stored as an int in the attack or defense target sort field.
	/// </summary>
	private void SetMasterSortValueToggleMenu(int toggle_type)
	{
		SelectedSortType sortKey;

		switch (toggle_type)
		{
			case 0:
			// Any index outside 0–19 falls back to the same result as 0.
			default:
				sortKey = SelectedSortType.TypeGet;
				SortOder = true;
				break;

			case 1:
				sortKey = SelectedSortType.TypeGet;
				SortOder = false;
				break;

			case 2:
				sortKey = SelectedSortType.TypeRare;
				SortOder = true;
				break;

			case 3:
				sortKey = SelectedSortType.TypeRare;
				SortOder = false;
				break;

			case 4:
				sortKey = SelectedSortType.TypeLv;
				SortOder = true;
				break;

			case 5:
				sortKey = SelectedSortType.TypeLv;
				SortOder = false;
				break;

			case 6:
				sortKey = SelectedSortType.TypeCost;
				SortOder = true;
				break;

			case 7:
				sortKey = SelectedSortType.TypeCost;
				SortOder = false;
				break;

			case 8:
				sortKey = SelectedSortType.TypeTotal;
				SortOder = true;
				break;

			case 9:
				sortKey = SelectedSortType.TypeTotal;
				SortOder = false;
				break;

			case 10:
				sortKey = SelectedSortType.TypePhisical;
				SortOder = true;
				break;

			case 11:
				sortKey = SelectedSortType.TypePhisical;
				SortOder = false;
				break;

			case 12:
				sortKey = SelectedSortType.TypeMagic;
				SortOder = true;
				break;

			case 13:
				sortKey = SelectedSortType.TypeMagic;
				SortOder = false;
				break;

			case 14:
				sortKey = SelectedSortType.TypeSkillLv;
				SortOder = true;
				break;

			case 15:
				sortKey = SelectedSortType.TypeSkillLv;
				SortOder = false;
				break;

			case 16:
				sortKey = SelectedSortType.TypeLimit;
				SortOder = true;
				break;

			case 17:
				sortKey = SelectedSortType.TypeLimit;
				SortOder = false;
				break;

			case 18:
				sortKey = SelectedSortType.TypeMana;
				SortOder = true;
				break;

			case 19:
				sortKey = SelectedSortType.TypeMana;
				SortOder = false;
				break;
		}

		if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
		{
			masterDataManager.attackCardSortTargetSort = (int)sortKey;
		}
		else
		{
			masterDataManager.defenseCardSortTargetSort = (int)sortKey;
		}
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	/// <summary>
	/// カードソートの開始ボタン
	/// </summary>
	private void OnClick_SortStart()
	{
		// Before Init completes, a click is ignored.
		if (_isInitialize)
		{
			// The sort runs before the indices are saved, but it does not read them. It uses the
			// bitmask and target sort already updated by the handlers.
			CardlistSort();
			// 格納したドロップダウンボックスのインデックスを数値に代入 

			if (masterDataManager.Instance.CurrentCardInventoryKind == CardData.eCardKind.ATTACK)
			{
				masterDataManager.attackRarity = Rarity;
				masterDataManager.attackAttribute = Attribute;
				masterDataManager.attackJobType = JobType;
				masterDataManager.attackAlignSeq = AlignSeq;
			}
			else
			{
				masterDataManager.defenseRarity = Rarity;
				masterDataManager.defenseAttribute = Attribute;
				masterDataManager.defenseJobType = JobType;
				masterDataManager.defenseAlignSeq = AlignSeq;
			}

			// Closes the dialog through the base back behaviour once the settings have been saved.
			OnClick_BackButton();
		}
	}

	private void Onclick_AllRarelity()
	{
		// ((1 << 6) - 1) << 9 is 63 << 9, so bits 9–14 (the six rarity bits) are set and all other
		// bits are kept.
		toggleBitmask.bitMaskValue = (1 << 6) - 1 << 9 | toggleBitmask.bitMaskValue;
	}

	private void Onclick_AllAbility()
	{
		// ((1 << 5) - 1) << 0 sets bits 0–4, the five attribute bits.
		toggleBitmask.bitMaskValue = (1 << 5) - 1 << 0 | toggleBitmask.bitMaskValue;
	}

	private void Onclick_AllType()
	{
		// ((1 << 4) - 1) << 5 sets bits 5–8, the four type bits.
		toggleBitmask.bitMaskValue = (1 << 4) - 1 << 5 | toggleBitmask.bitMaskValue;
	}

	/// <summary>
	/// Only changes the visible label texts to each popup's first item. The bitmask and the stored
	/// indices are left as they are.
	/// </summary>
	private void Onclick_ResetToggle()
	{
		RarityStr.text = RarityToggle.items[0];
		AttributeStr.text = AttributeToggle.items[0];
		JobTypeStr.text = JobTypeToggle.items[0];
		AlignSeqStr.text = AlignSeqToggle.items[0];
	}

	/// <summary>
	/// レアリティ
	/// </summary>
	private void Onclick_ToggleRarity()
	{
        // The custom popup is preferred when it is assigned. Otherwise the index is looked up from
        // the popup that raised the current event.
        if (customRarity)
        {
		    Rarity = customRarity.valueIndex;
        }
        else if (UIPopupList.current)
        {
			Rarity = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		}

		// Index 0 enables all six rarity bits.
		if(Rarity == 0)
		{
			toggleBitmask.bitMaskValue |= (1 << 6) - 1 << 9;
			return;
		}

		// Clears the lowest Rarity bits and sets the rest up to bit 14. For example, Rarity 2
		// clears bits 9 and 10 and sets bits 11–14.
		int index=9;
		for (; index < 9+Rarity; index++)
		{
			toggleBitmask.bitMaskValue &= ~(1 << (index & 31));
		}
		
		for (; index <= 14; index++)
		{
			toggleBitmask.bitMaskValue |= (1 << (index & 31));
		}
	}

	/// <summary>
	/// 属性
	/// </summary>
	private void Onclick_ToggleAttribute()
	{
        if (customAttribute)
        {
		    Attribute = customAttribute.valueIndex;
		}
        else if ( UIPopupList.current)
        {
			Attribute = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		}

		// value holds the current mask with the attribute bits 0–4 cleared.
		int value = (1 << 5) - 1 << 0;
		value = ~value;
		value &= toggleBitmask.bitMaskValue;

		if(Attribute == 0)
		{
			toggleBitmask.bitMaskValue |= (1 << 5) - 1 << 0;
		}
		else
		{
			// Because + binds tighter than <<, this is 1 << (Attribute - 1), so exactly one
			// attribute bit is set. For example, Attribute 3 sets bit 2.
			toggleBitmask.bitMaskValue = value  | (1<<0+Attribute-1);
		}
	}

	/// <summary>
	/// 種別
	/// </summary>
	private void Onclick_ToggleType()
	{
        if (customToggletype)
		{
		    JobType = customToggletype.valueIndex;
		}
        else if(UIPopupList.current)
        {
			JobType = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		}

		// value holds the current mask with the type bits 5–8 cleared.
		int value = (1 << 4) - 1 << 5;
		value = ~value;
		value &= toggleBitmask.bitMaskValue;

		if( JobType == 0)
		{
			toggleBitmask.bitMaskValue |= (1 << 4) - 1 << 5;
		}
		else
		{
			// This is 1 << (5 + JobType - 1), so exactly one type bit is set. For example, JobType
			// 2 sets bit 6.
			toggleBitmask.bitMaskValue = value | (1<<5+JobType-1);
		}
	}

	/// <summary>
	/// 並び順
	/// </summary>
	private void Onclick_ToggleAlignSeq()
	{
        if (customAlignSeq)
		{
		    AlignSeq = customAlignSeq.valueIndex;
		}
        else if (UIPopupList.current)
        {
			AlignSeq = UIPopupList.current.items.IndexOf(UIPopupList.current.value);
		}
		// The order dropdown index is used directly as the sort menu index.
		SetMasterSortValueToggleMenu(AlignSeq);
	}

}
