/*
 * Edits the ability list filters for either action or support abilities. Initialize shows only the
 * popups for the given type, fills them, selects the values stored in
 * masterDataManager.statusWork.abilityEditData and hooks their change events. Every change is
 * written back to that shared data at once, not when the dialog closes. The filter button runs the
 * caller's callback and then closes the dialog, so the callback sees the new settings.
 * GetAbilityFilterToIndex and GetAbilityIndexToFilter translate between effect popup positions and
 * FILTER_TYPE values and must follow the order in which Initialize adds the items.
 */
using UnityEngine;
using Gsc.App.GUI;

public class UIDialogStatusAbilityFilter : UIDialog
{
	// ローカルクラス
	//--------------------------------------------------------------

	// typedef
	//--------------------------------------------------------------

	// 定数
	//--------------------------------------------------------------

	// インスペクタ参照
	//--------------------------------------------------------------
	[SerializeField] private UICustomPopupList customPopupListActionRange;
	[SerializeField] private UICustomPopupList customPopupListActionEffect;
	[SerializeField] private UICustomPopupList customPopupListSupportCategory;
	[SerializeField] private UICustomPopupList customPopupListSupportEffect;
	[SerializeField] private GameObject	objTypeAction;
	[SerializeField] private GameObject	objTypeSupport;

	// メンバ変数
	//--------------------------------------------------------------
	private AbilityData.eType m_AbilityType;
	/// <summary>
	/// Run by OnClick_FilterButton before the dialog closes; may be null.
	/// </summary>
	private System.Action m_CloseCallback;

	// オーバライド
	//--------------------------------------------------------------

	// publicメソッド
	//--------------------------------------------------------------
	public void Initialize( AbilityData.eType AbilityType, System.Action Callback )
	{
		m_AbilityType = AbilityType;
		m_CloseCallback = Callback;

		// Only Action gets the action popups; every other type gets the support ones.
		if ( AbilityType == AbilityData.eType.Action )
		{
			objTypeAction.SetActive( true );
			objTypeSupport.SetActive( false );

			customPopupListActionRange.dialogTitle = "範囲";
			// Items are appended, not replaced. The stored FilterRange is shown by using its
			// numeric value as the position, and a chosen position is stored back by casting, so
			// the item order and the enum values must stay in step.
			customPopupListActionRange.AddItem ( AbilityData.FILTER_TYPE.ALL.GetAlias() );
			customPopupListActionRange.AddItem ( "単体" );
			customPopupListActionRange.AddItem ( "範囲" );
			customPopupListActionRange.valueIndex = (int)masterDataManager.statusWork.abilityEditData.FilterRange;
			// EventDelegate finds the handler by its method-name string, so renaming OnClick_Range
			// or the other handlers breaks the hook without a compile error. The handler is added
			// only after valueIndex has been assigned.
			EventDelegate.Add(customPopupListActionRange.onValueChange, new EventDelegate(this, "OnClick_Range"));

			customPopupListActionEffect.dialogTitle = "効果";
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ALL.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_PATK.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_PATK_MEDAL.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_MATK.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_MATK_MEDAL.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_CHAIN.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_MEDAL.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_POINT_HEAL.GetAlias());
			customPopupListActionEffect.AddItem(AbilityData.FILTER_TYPE.ACTION_OTHER.GetAlias());
			// Effect positions are not enum values, so GetAbilityFilterToIndex maps the stored
			// FilterType to a position. For example, ACTION_MATK gives 3, the fourth item added
			// above; a support filter type stored here maps to 0 (ALL).
			customPopupListActionEffect.valueIndex = GetAbilityFilterToIndex( AbilityType, masterDataManager.statusWork.abilityEditData.FilterType );
			EventDelegate.Add(customPopupListActionEffect.onValueChange, new EventDelegate(this, "OnClick_Type"));
		}
		else
		{
			objTypeAction.SetActive( false );
			objTypeSupport.SetActive( true );

			customPopupListSupportCategory.dialogTitle = "カテゴリー";
			customPopupListSupportCategory.AddItem ( AbilityData.FILTER_TYPE.ALL.GetAlias() );
			customPopupListSupportCategory.AddItem ( "後衛効果有" );
			// With only two category items, the positions here are 0 and 1, cast both ways to
			// FILTER_CATEGORY.
			customPopupListSupportCategory.valueIndex = (int)masterDataManager.statusWork.abilityEditData.FilterCategory;
			EventDelegate.Add(customPopupListSupportCategory.onValueChange, new EventDelegate(this, "OnClick_Category"));

			customPopupListSupportEffect.dialogTitle = "効果";
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.ALL.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_ATK.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_DEF.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_ATK_ASSIST.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_DEF_ASSIST.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_POINT.GetAlias());
			customPopupListSupportEffect.AddItem(AbilityData.FILTER_TYPE.SUPPORT_OTHER.GetAlias());
			customPopupListSupportEffect.valueIndex = GetAbilityFilterToIndex( AbilityType, masterDataManager.statusWork.abilityEditData.FilterType );
			// Both effect popups share OnClick_Type, which reads whichever popup matches
			// m_AbilityType.
			EventDelegate.Add(customPopupListSupportEffect.onValueChange, new EventDelegate(this, "OnClick_Type"));
		}
	}

	// Private
	//--------------------------------------------------------
	/// <summary> フィルターボタン押下時の処理 </summary>
	private void OnClick_FilterButton()
	{
		// The callback runs before OnClick_BackButton, and each popup change has already been
		// saved, so the caller can read the updated filters straight away.
		if ( m_CloseCallback != null )
		{
			m_CloseCallback();
		}
		OnClick_BackButton();
	}

	private void OnClick_Range()
	{
		// Writes the chosen position straight into shared data as a FILTER_RANGE; there is no
		// separate apply or cancel step.
		masterDataManager.statusWork.abilityEditData.FilterRange = (AbilityEditData.FILTER_RANGE)customPopupListActionRange.valueIndex;
	}

	private void OnClick_Category()
	{
		masterDataManager.statusWork.abilityEditData.FilterCategory = (AbilityEditData.FILTER_CATEGORY)customPopupListSupportCategory.valueIndex;
	}

	private void OnClick_Type()
	{
		if ( m_AbilityType == AbilityData.eType.Action )
		{
			masterDataManager.statusWork.abilityEditData.FilterType = GetAbilityIndexToFilter(m_AbilityType, customPopupListActionEffect.valueIndex);
		}
		else
		{
			masterDataManager.statusWork.abilityEditData.FilterType = GetAbilityIndexToFilter(m_AbilityType, customPopupListSupportEffect.valueIndex);
		}
	}

	/// <summary>
	/// Reverse of GetAbilityIndexToFilter for the same type. Any filter type without a case for
	/// that type, such as a support type under Action, returns 0, the ALL position.
	/// </summary>
	public int GetAbilityFilterToIndex(AbilityData.eType AbilityType, AbilityData.FILTER_TYPE FilterType)
	{
		int Index = 0;
		if (AbilityType == AbilityData.eType.Action)
		{
			switch (FilterType)
			{
			case AbilityData.FILTER_TYPE.ALL:					Index = 0; break;
			case AbilityData.FILTER_TYPE.ACTION_PATK:			Index = 1; break;
			case AbilityData.FILTER_TYPE.ACTION_PATK_MEDAL:		Index = 2; break;
			case AbilityData.FILTER_TYPE.ACTION_MATK:			Index = 3; break;
			case AbilityData.FILTER_TYPE.ACTION_MATK_MEDAL:		Index = 4; break;
			case AbilityData.FILTER_TYPE.ACTION_CHAIN:			Index = 5; break;
			case AbilityData.FILTER_TYPE.ACTION_MEDAL:			Index = 6; break;
			case AbilityData.FILTER_TYPE.ACTION_POINT_HEAL:		Index = 7; break;
			case AbilityData.FILTER_TYPE.ACTION_OTHER:			Index = 8; break;
			}
		}
		else
		{
			switch (FilterType)
			{
			case AbilityData.FILTER_TYPE.ALL:					Index = 0; break;
			case AbilityData.FILTER_TYPE.SUPPORT_ATK:			Index = 1; break;
			case AbilityData.FILTER_TYPE.SUPPORT_DEF:			Index = 2; break;
			case AbilityData.FILTER_TYPE.SUPPORT_ATK_ASSIST:	Index = 3; break;
			case AbilityData.FILTER_TYPE.SUPPORT_DEF_ASSIST:	Index = 4; break;
			case AbilityData.FILTER_TYPE.SUPPORT_POINT:			Index = 5; break;
			case AbilityData.FILTER_TYPE.SUPPORT_OTHER:			Index = 6; break;
			}
		}
		return Index;
	}

	/// <summary>
	/// Positions follow the AddItem order in Initialize: Action 0 to 8, Support 0 to 6. Any other
	/// index, negative or past the end, falls back to ALL; for example, Support index 7 gives ALL.
	/// </summary>
	public AbilityData.FILTER_TYPE GetAbilityIndexToFilter( AbilityData.eType AbilityType, int Index )
	{
		AbilityData.FILTER_TYPE FilterType = AbilityData.FILTER_TYPE.ALL;
		if ( AbilityType == AbilityData.eType.Action )
		{
			switch (Index)
			{
			case 0:	FilterType = AbilityData.FILTER_TYPE.ALL; break;
			case 1:	FilterType = AbilityData.FILTER_TYPE.ACTION_PATK; break;
			case 2:	FilterType = AbilityData.FILTER_TYPE.ACTION_PATK_MEDAL; break;
			case 3:	FilterType = AbilityData.FILTER_TYPE.ACTION_MATK; break;
			case 4:	FilterType = AbilityData.FILTER_TYPE.ACTION_MATK_MEDAL; break;
			case 5:	FilterType = AbilityData.FILTER_TYPE.ACTION_CHAIN; break;
			case 6:	FilterType = AbilityData.FILTER_TYPE.ACTION_MEDAL; break;
			case 7:	FilterType = AbilityData.FILTER_TYPE.ACTION_POINT_HEAL; break;
			case 8:	FilterType = AbilityData.FILTER_TYPE.ACTION_OTHER; break;
			}
		}
		else
		{
			switch (Index)
			{
			case 0:	FilterType = AbilityData.FILTER_TYPE.ALL; break;
			case 1:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_ATK; break;
			case 2:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_DEF; break;
			case 3:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_ATK_ASSIST; break;
			case 4:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_DEF_ASSIST; break;
			case 5:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_POINT; break;
			case 6:	FilterType = AbilityData.FILTER_TYPE.SUPPORT_OTHER; break;
			}
		}
		return FilterType;
	}

	// Coroutine
	//--------------------------------------------------------------

	// アニメーション
	//--------------------------------------------------------------

}
