/*
 * Drives a filter dialog for ability materials and edits the shared
 * masterDataManager.statusWork.abilityEditData in place as toggles are clicked. Init snapshots
 * that data into _tmp, reads the edit ability type, sets the toggles from the stored range,
 * position and effect filters, and binds each effect toggle to a handler with its 1-based index.
 * Target and row handlers flip one toggle, copy the whole group's flags into the data and fall
 * back to ALL when the group is empty. Effect handlers flip one bit of FilterType. Back restores
 * the snapshot, while sort execution runs Callback and keeps the edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMaterialSort : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	[SerializeField]
	private UICompositeToggle Toggle_MaterialType;

	[Header("アクション:対象")]
	[SerializeField]
	private UICompositeToggle Toggle_Action_Target_SELF;

	[SerializeField]
	private UICompositeToggle Toggle_Action_Target_SINGLE;

	[SerializeField]
	private UICompositeToggle Toggle_Action_Target_MULTI;

	[Header("アクション:前列/後列")]
	[SerializeField]
	private UICompositeToggle Toggle_Action_Row_FRONT;

	[SerializeField]
	private UICompositeToggle Toggle_Action_Row_BACK;

	[SerializeField]
	private UICompositeToggle Toggle_Action_Row_BOTH;

	[Header("アクション:効果")]
	[SerializeField]
	private List<UICompositeToggle> Toggle_Action_Effect;

	[Header("サポート:前列/後列")]
	[SerializeField]
	private UICompositeToggle Toggle_Support_Row_FRONT;

	[SerializeField]
	private UICompositeToggle Toggle_Support_Row_BACK;

	[SerializeField]
	private UICompositeToggle Toggle_Support_Row_BOTH;

	[Header("サポート:効果")]
	[SerializeField]
	private List<UICompositeToggle> Toggle_Support_Effect;

	/// <summary>
	/// Optional; OnClick_SortExec invokes it when not null, just before closing the dialog.
	/// </summary>
	public Action Callback;

	/// <summary>
	/// Set once in Init; the effect handlers pass it to GetAbilityIndexToFilter, so they depend on
	/// Init having run first.
	/// </summary>
	private AbilityData.eType m_SelectType;

	/// <summary>
	/// Copy of the filter data taken before any click, written back by OnClick_BackButton to undo
	/// everything changed in this dialog.
	/// </summary>
	private AbilityEditData _tmp;

	protected override IEnumerator Init()
	{
		// The snapshot must be taken before handlers start mutating the live object, otherwise
		// Back would have nothing to restore.
		_tmp = new AbilityEditData();
		_tmp.Copy(masterDataManager.statusWork.abilityEditData);
		m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
		// True selects the Action side, and any other type, including Support, gives false.
		Toggle_MaterialType.booleanValue = ((m_SelectType == AbilityData.eType.Action) ? true : false);
		if (m_SelectType == AbilityData.eType.Action)
		{
			// A zero FilterRange is treated as no stored target choice, so the three target
			// toggles keep whatever state they already had.
			if (masterDataManager.statusWork.abilityEditData.FilterRange != 0)
			{
				Toggle_Action_Target_SELF.booleanValue = masterDataManager.statusWork.abilityEditData.FilterRange_SELF;
				Toggle_Action_Target_SINGLE.booleanValue = masterDataManager.statusWork.abilityEditData.FilterRange_SINGLE;
				Toggle_Action_Target_MULTI.booleanValue = masterDataManager.statusWork.abilityEditData.FilterRange_MULTI;
			}
			if (masterDataManager.statusWork.abilityEditData.FilterPosition != 0)
			{
				Toggle_Action_Row_FRONT.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT;
				Toggle_Action_Row_BACK.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_BACK;
				Toggle_Action_Row_BOTH.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH;
			}
			// With no effect bits stored, every effect toggle starts off; both branches register
			// the same click handlers.
			if (masterDataManager.statusWork.abilityEditData.FilterType == 0)
			{
				int _index = 1;
				foreach (UICompositeToggle _effect in Toggle_Action_Effect)
				{
					_effect.booleanValue = false;
					// Indexing starts at 1 because index 0 maps to ALL, which has no toggle of its
					// own.
					EventDelegate.Add(_effect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_ActionEffectType", _index));
					_index++;
				}
			}
			else
			{
				int _index = 1;
				foreach (UICompositeToggle _effect in Toggle_Action_Effect)
				{
					// A toggle starts on when its bit is present, e.g. index 3 on the Action side
					// tests the ACTION_MATK bit of FilterType.
					if ((masterDataManager.statusWork.abilityEditData.FilterType & GetAbilityIndexToFilter(m_SelectType, _index)) != 0)
					{
						_effect.booleanValue = true;
					}
					else
					{
						_effect.booleanValue = false;
					}
					EventDelegate.Add(_effect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_ActionEffectType", _index));
					_index++;
				}
			}
		}
		else if (m_SelectType == AbilityData.eType.Support)
		{
			// Support has no target group; it writes the same FilterPosition fields as the Action
			// rows, through its own toggles.
			if (masterDataManager.statusWork.abilityEditData.FilterPosition != 0)
			{
				Toggle_Support_Row_FRONT.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT;
				Toggle_Support_Row_BACK.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_BACK;
				Toggle_Support_Row_BOTH.booleanValue = masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH;
			}
			if (masterDataManager.statusWork.abilityEditData.FilterType == 0)
			{
				int _index = 1;
				foreach (UICompositeToggle _effect in Toggle_Support_Effect)
				{
					_effect.booleanValue = false;
					EventDelegate.Add(_effect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_SupportEffectType", _index));
					_index++;
				}
			}
			else
			{
				int _index = 1;
				foreach (UICompositeToggle _effect in Toggle_Support_Effect)
				{
					if ((masterDataManager.statusWork.abilityEditData.FilterType & GetAbilityIndexToFilter(m_SelectType, _index)) != 0)
					{
						_effect.booleanValue = true;
					}
					else
					{
						_effect.booleanValue = false;
					}
					EventDelegate.Add(_effect.GetComponent<UIButtonTween>().CallbackOnClick, new EventDelegate(this, "OnClick_SupportEffectType", _index));
					_index++;
				}
			}
		}
		// Runs after every toggle holds its initial state.
		canvas.CanvasIn();
		yield return null;
	}

	protected override void OnShown()
	{
		base.OnShown();
		// Starts the canvas fade-in as its own coroutine once the dialog has been shown.
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	private IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// Inverse of GetAbilityIndexToFilter: returns the 1-based toggle index of a filter, and 0 for
	/// ALL or for any value not listed for that side. Every type other than Action uses the Support
	/// table.
	/// </summary>
	public int GetAbilityFilterToIndex(AbilityData.eType AbilityType, AbilityData.FILTER_TYPE FilterType)
	{
		int result = 0;
		if (AbilityType == AbilityData.eType.Action)
		{
			switch (FilterType)
			{
			case AbilityData.FILTER_TYPE.ALL:
				result = 0;
				break;
			case AbilityData.FILTER_TYPE.ACTION_PATK:
				result = 1;
				break;
			case AbilityData.FILTER_TYPE.ACTION_PATK_MEDAL:
				result = 2;
				break;
			case AbilityData.FILTER_TYPE.ACTION_MATK:
				result = 3;
				break;
			case AbilityData.FILTER_TYPE.ACTION_MATK_MEDAL:
				result = 4;
				break;
			case AbilityData.FILTER_TYPE.ACTION_CHAIN:
				result = 5;
				break;
			case AbilityData.FILTER_TYPE.ACTION_MEDAL:
				result = 6;
				break;
			case AbilityData.FILTER_TYPE.ACTION_POINT_HEAL:
				result = 7;
				break;
			case AbilityData.FILTER_TYPE.ACTION_OTHER:
				result = 8;
				break;
			}
		}
		else
		{
			switch (FilterType)
			{
			case AbilityData.FILTER_TYPE.ALL:
				result = 0;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_ATK:
				result = 1;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_DEF:
				result = 2;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_POINT:
				result = 3;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_ATK_ASSIST:
				result = 4;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_DEF_ASSIST:
				result = 5;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_JEXP:
				result = 6;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_ABILITY:
				result = 7;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_CHAIN:
				result = 8;
				break;
			case AbilityData.FILTER_TYPE.SUPPORT_OTHER:
				result = 9;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Maps a 1-based toggle index to its filter bit; index 0, and any index past 8 for Action or
	/// past 9 for Support, gives ALL. Every type other than Action uses the Support table.
	/// </summary>
	public AbilityData.FILTER_TYPE GetAbilityIndexToFilter(AbilityData.eType AbilityType, int Index)
	{
		AbilityData.FILTER_TYPE result = AbilityData.FILTER_TYPE.ALL;
		if (AbilityType == AbilityData.eType.Action)
		{
			switch (Index)
			{
			case 0:
				result = AbilityData.FILTER_TYPE.ALL;
				break;
			case 1:
				result = AbilityData.FILTER_TYPE.ACTION_PATK;
				break;
			case 2:
				result = AbilityData.FILTER_TYPE.ACTION_PATK_MEDAL;
				break;
			case 3:
				result = AbilityData.FILTER_TYPE.ACTION_MATK;
				break;
			case 4:
				result = AbilityData.FILTER_TYPE.ACTION_MATK_MEDAL;
				break;
			case 5:
				result = AbilityData.FILTER_TYPE.ACTION_CHAIN;
				break;
			case 6:
				result = AbilityData.FILTER_TYPE.ACTION_MEDAL;
				break;
			case 7:
				result = AbilityData.FILTER_TYPE.ACTION_POINT_HEAL;
				break;
			case 8:
				result = AbilityData.FILTER_TYPE.ACTION_OTHER;
				break;
			}
		}
		else
		{
			switch (Index)
			{
			case 0:
				result = AbilityData.FILTER_TYPE.ALL;
				break;
			case 1:
				result = AbilityData.FILTER_TYPE.SUPPORT_ATK;
				break;
			case 2:
				result = AbilityData.FILTER_TYPE.SUPPORT_DEF;
				break;
			case 3:
				result = AbilityData.FILTER_TYPE.SUPPORT_POINT;
				break;
			case 4:
				result = AbilityData.FILTER_TYPE.SUPPORT_ATK_ASSIST;
				break;
			case 5:
				result = AbilityData.FILTER_TYPE.SUPPORT_DEF_ASSIST;
				break;
			case 6:
				result = AbilityData.FILTER_TYPE.SUPPORT_JEXP;
				break;
			case 7:
				result = AbilityData.FILTER_TYPE.SUPPORT_ABILITY;
				break;
			case 8:
				result = AbilityData.FILTER_TYPE.SUPPORT_CHAIN;
				break;
			case 9:
				result = AbilityData.FILTER_TYPE.SUPPORT_OTHER;
				break;
			}
		}
		return result;
	}

	public override void OnClick_BackButton()
	{
		// The handlers changed the live data directly, so putting the snapshot back discards all
		// of those changes before closing.
		masterDataManager.statusWork.abilityEditData = _tmp;
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Confirms the filter: the live data keeps its edits, Callback runs first, and the base back
	/// handler is called directly so _tmp is not restored.
	/// </summary>
	private void OnClick_SortExec()
	{
		if (Callback != null)
		{
			Callback();
		}
		base.OnClick_BackButton();
	}

	/// <summary>
	/// Flips the toggle, then rewrites all three target flags from the toggles so the data always
	/// mirrors the UI.
	/// </summary>
	private void OnClick_Toggle_Action_Target_SELF()
	{
		Toggle_Action_Target_SELF.booleanValue = !Toggle_Action_Target_SELF.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_SELF = Toggle_Action_Target_SELF.booleanValue;
		// FilterRange records the kind clicked last, whether it was switched on or off; the
		// individual flags say which kinds are actually set.
		masterDataManager.statusWork.abilityEditData.FilterRange = AbilityEditData.FILTER_RANGE.SELF;
		masterDataManager.statusWork.abilityEditData.FilterRange_SINGLE = Toggle_Action_Target_SINGLE.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_MULTI = Toggle_Action_Target_MULTI.booleanValue;
		CheckAllOff_Action_Target();
	}

	private void OnClick_Toggle_Action_Target_SINGLE()
	{
		Toggle_Action_Target_SINGLE.booleanValue = !Toggle_Action_Target_SINGLE.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_SINGLE = Toggle_Action_Target_SINGLE.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange = AbilityEditData.FILTER_RANGE.SINGLE;
		masterDataManager.statusWork.abilityEditData.FilterRange_SELF = Toggle_Action_Target_SELF.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_MULTI = Toggle_Action_Target_MULTI.booleanValue;
		CheckAllOff_Action_Target();
	}

	private void OnClick_Toggle_Action_Target_MULTI()
	{
		Toggle_Action_Target_MULTI.booleanValue = !Toggle_Action_Target_MULTI.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_MULTI = Toggle_Action_Target_MULTI.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange = AbilityEditData.FILTER_RANGE.MULTI;
		masterDataManager.statusWork.abilityEditData.FilterRange_SELF = Toggle_Action_Target_SELF.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterRange_SINGLE = Toggle_Action_Target_SINGLE.booleanValue;
		CheckAllOff_Action_Target();
	}

	/// <summary>
	/// If no target kind remains selected, FilterRange returns to ALL; e.g. SELF is the only one on
	/// and gets clicked, so all three flags are false and ALL is stored.
	/// </summary>
	private void CheckAllOff_Action_Target()
	{
		if (!masterDataManager.statusWork.abilityEditData.FilterRange_SELF && !masterDataManager.statusWork.abilityEditData.FilterRange_SINGLE && !masterDataManager.statusWork.abilityEditData.FilterRange_MULTI)
		{
			masterDataManager.statusWork.abilityEditData.FilterRange = AbilityEditData.FILTER_RANGE.ALL;
		}
	}

	/// <summary>
	/// Same pattern as the target toggles: flip, copy all three row flags into the data, store the
	/// clicked kind, then check for an empty group.
	/// </summary>
	private void OnClick_Toggle_Action_Row_FRONT()
	{
		Toggle_Action_Row_FRONT.booleanValue = !Toggle_Action_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Action_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.FRONT;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Action_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Action_Row_BOTH.booleanValue;
		CheckAllOff_Action_Row();
	}

	private void OnClick_Toggle_Action_Row_BACK()
	{
		Toggle_Action_Row_BACK.booleanValue = !Toggle_Action_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Action_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.BACK;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Action_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Action_Row_BOTH.booleanValue;
		CheckAllOff_Action_Row();
	}

	private void OnClick_Toggle_Action_Row_BOTH()
	{
		Toggle_Action_Row_BOTH.booleanValue = !Toggle_Action_Row_BOTH.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Action_Row_BOTH.booleanValue;
		// The BOTH toggle is stored as FILTER_POSITION.DOUBLE.
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.DOUBLE;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Action_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Action_Row_BACK.booleanValue;
		CheckAllOff_Action_Row();
	}

	/// <summary>
	/// Resets FilterPosition to ALL when front, back and both are all off.
	/// </summary>
	private void CheckAllOff_Action_Row()
	{
		if (!masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT && !masterDataManager.statusWork.abilityEditData.FilterPosition_BACK && !masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH)
		{
			masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.ALL;
		}
	}

	/// <summary>
	/// _idx is the 1-based index bound in Init, and it must lie between 1 and the list length,
	/// since it selects Toggle_Action_Effect[_idx - 1].
	/// </summary>
	private void OnClick_ActionEffectType(int _idx)
	{
		LogHelper.Log("dev_log ===== _idx : " + _idx);
		// Logs FilterType in binary before and after the change, so the flipped bit can be seen.
		LogHelper.Log("dev_log ===== before : " + Convert.ToString((int)masterDataManager.statusWork.abilityEditData.FilterType, 2));
		// Flips one bit: e.g. _idx 2 on the Action side is ACTION_PATK_MEDAL; if FilterType has
		// it, the bit is cleared and list entry 1 is switched off, otherwise it is set and the
		// entry switched on.
		if ((masterDataManager.statusWork.abilityEditData.FilterType & GetAbilityIndexToFilter(m_SelectType, _idx)) != 0)
		{
			masterDataManager.statusWork.abilityEditData.FilterType &= ~GetAbilityIndexToFilter(m_SelectType, _idx);
			Toggle_Action_Effect[_idx - 1].booleanValue = false;
		}
		else
		{
			masterDataManager.statusWork.abilityEditData.FilterType |= GetAbilityIndexToFilter(m_SelectType, _idx);
			Toggle_Action_Effect[_idx - 1].booleanValue = true;
		}
		LogHelper.Log("dev_log ===== after : " + Convert.ToString((int)masterDataManager.statusWork.abilityEditData.FilterType, 2));
	}

	/// <summary>
	/// Support rows edit the same position fields as the Action rows, following the same flip, copy
	/// and empty check pattern.
	/// </summary>
	private void OnClick_Toggle_Support_Row_FRONT()
	{
		Toggle_Support_Row_FRONT.booleanValue = !Toggle_Support_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Support_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.FRONT;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Support_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Support_Row_BOTH.booleanValue;
		CheckAllOff_Support_Row();
	}

	private void OnClick_Toggle_Support_Row_BACK()
	{
		Toggle_Support_Row_BACK.booleanValue = !Toggle_Support_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Support_Row_BACK.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.BACK;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Support_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Support_Row_BOTH.booleanValue;
		CheckAllOff_Support_Row();
	}

	private void OnClick_Toggle_Support_Row_BOTH()
	{
		Toggle_Support_Row_BOTH.booleanValue = !Toggle_Support_Row_BOTH.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH = Toggle_Support_Row_BOTH.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.DOUBLE;
		masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT = Toggle_Support_Row_FRONT.booleanValue;
		masterDataManager.statusWork.abilityEditData.FilterPosition_BACK = Toggle_Support_Row_BACK.booleanValue;
		CheckAllOff_Support_Row();
	}

	/// <summary>
	/// Resets FilterPosition to ALL when no support row toggle remains on.
	/// </summary>
	private void CheckAllOff_Support_Row()
	{
		if (!masterDataManager.statusWork.abilityEditData.FilterPosition_FRONT && !masterDataManager.statusWork.abilityEditData.FilterPosition_BACK && !masterDataManager.statusWork.abilityEditData.FilterPosition_BOTH)
		{
			masterDataManager.statusWork.abilityEditData.FilterPosition = AbilityEditData.FILTER_POSITION.ALL;
		}
	}

	/// <summary>
	/// Support version of the effect handler: flips the bit for _idx and updates
	/// Toggle_Support_Effect[_idx - 1], so _idx must be within 1 and the list length.
	/// </summary>
	private void OnClick_SupportEffectType(int _idx)
	{
		LogHelper.Log("dev_log ===== before : " + Convert.ToString((int)masterDataManager.statusWork.abilityEditData.FilterType, 2));
		if ((masterDataManager.statusWork.abilityEditData.FilterType & GetAbilityIndexToFilter(m_SelectType, _idx)) != 0)
		{
			masterDataManager.statusWork.abilityEditData.FilterType &= ~GetAbilityIndexToFilter(m_SelectType, _idx);
			Toggle_Support_Effect[_idx - 1].booleanValue = false;
		}
		else
		{
			masterDataManager.statusWork.abilityEditData.FilterType |= GetAbilityIndexToFilter(m_SelectType, _idx);
			Toggle_Support_Effect[_idx - 1].booleanValue = true;
		}
		LogHelper.Log("dev_log ===== after : " + Convert.ToString((int)masterDataManager.statusWork.abilityEditData.FilterType, 2));
	}
}
