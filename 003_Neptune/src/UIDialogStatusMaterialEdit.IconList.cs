using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icons of the materials that can go into the edited slot.
/// </summary>
public partial class UIDialogStatusMaterialEdit
{
	/// <summary>
	/// Rebuilds the icons under gridIcon, after the remove icon, from the materials of the edited
	/// type that pass the filter settings: one UIPartsMatIcon each, marked when it is in the deck
	/// and selected when it is the slot's own material. In the arena deck a material without the
	/// arena mode is shown in gray. Sets isInitFin when done, which Init waits for.
	/// </summary>
	private IEnumerator CreateList()
	{
		isInitFin = false;
		foreach (UIPartsMatIcon old in matIconList)
		{
			if (old != null)
			{
				Destroy(old.gameObject);
			}
		}
		matIconList.Clear();

		List<AbilityData> abilityList = masterDataManager.statusWork.abilityEditData.GetAbilityFilterCheck(m_AbilityType);
		bool isColosseum = masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM;
		int index = 0;
		if (abilityList != null)
		{
			foreach (AbilityData data in abilityList)
			{
				if (data == null)
				{
					continue;
				}
				UIPartsMatIcon icon = RsGUIManager.CreateUI<UIPartsMatIcon>("UIPartsMatIcon", gridIcon.gameObject, true);
				icon.name = string.Format("icon{0:D4}", index);
				icon.abilityId = data.AbilityId;
				icon.deckIndex = index;
				icon.SetValue();
				icon.iconEquipped = m_AbilityIdList.Contains(data.AbilityId);
				icon.iconSelected = (data.AbilityId == before_ability_id);
				icon.isGrayScale = isColosseum && (data.ModeTypeBit & (int)AbilityData.eAbilityModeType.ColosseumDeck) == 0;
				if (icon.button != null)
				{
					UIPartsMatIcon target = icon;
					icon.button.CallbackOnClick.Add(new EventDelegate(() => OnClick_Icon(target)));
				}
				matIconList.Add(icon);
				index++;

				// Ten icons a frame, to spread the creation cost.
				if (index % 10 == 0)
				{
					yield return null;
				}
			}
		}

		gridIcon.Reposition();
		isInitFin = true;
	}
}
