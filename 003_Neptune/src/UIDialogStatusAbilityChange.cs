/*
 * Lists the abilities that can be put into a material slot, using the current filters, and opens a
 * confirmation dialog for the one the player taps. Initialize stores the slot index and type,
 * resets the shared filters to ALL, and runs SetFiltering, which rewrites the filter label and
 * rebuilds the list. The filter dialog calls SetFiltering again after each change. Each row's
 * index is also its position in m_AbilityIdList, and this is how SetAbility finds the tapped
 * ability.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogStatusAbilityChange : UIDialog
{
    [SerializeField]
    private UIAutoTable gridAbilityList;

    [SerializeField]
    private UIScrollView scrollView;

    [SerializeField]
    private UILabel labelFilter;

    [SerializeField]
    private UICompactToggle toggleNoMaterial;

    private AbilityData.eType m_AbilityType;

    /// <summary>
    /// Ability ids in row order; a row's index in the list is the Index later passed to SetAbility.
    /// </summary>
    private List<int> m_AbilityIdList;

    private int m_EditAbilityIndex;

    private int m_SelectAbilityListIndex;

    /// <summary>
    /// The label's colour from the scene. It is used for the two filter captions, while the label
    /// itself is turned white. If labelFilter is null it keeps the default Color value.
    /// </summary>
    private Color m_DefaultFilterColor;

    // Methods
    public void Initialize(int Index, AbilityData.eType Type)
    {
        this.m_EditAbilityIndex = Index;
        this.m_AbilityType = Type;

        if (this.labelFilter != null)
        {
            this.m_DefaultFilterColor = this.labelFilter.color;
            this.labelFilter.color = Color.white;
        }

        masterDataManager.statusWork.abilityEditData.FilterRange = AbilityEditData.FILTER_RANGE.ALL;
        masterDataManager.statusWork.abilityEditData.FilterCategory = AbilityEditData.FILTER_CATEGORY.ALL;
        masterDataManager.statusWork.abilityEditData.FilterType = AbilityData.FILTER_TYPE.ALL;
        this.SetFiltering();
    }

    /// <summary>
    /// Removes the old rows and adds one row per filtered ability of m_AbilityType, skipping
    /// abilities already equipped. In Colosseum it also skips abilities whose ModeTypeBit lacks bit
    /// 2.
    /// </summary>
    private void CreateList()
    {
        foreach (Transform transform in this.gridAbilityList.GetChildList())
        {
            // Rows are moved out of the grid before Destroy, because Unity destroys at end of
            // frame and Reposition below would still lay them out.
            transform.parent = base.gameObject.transform;
            UnityEngine.Object.Destroy(transform.gameObject);
        }

        uJobListData userJob = masterDataManager.Instance.UserJob;
        List<AbilityData> abilityFilterCheck = masterDataManager.statusWork.abilityEditData.GetAbilityFilterCheck(this.m_AbilityType);
        this.m_AbilityIdList = new List<int>();

        if (abilityFilterCheck != null)
        {
            int rowIndex = 0;

            foreach (AbilityData current in abilityFilterCheck)
            {
                if (!masterDataManager.statusWork.abilityEditData.UserAbility.IsEquipAbility(this.m_AbilityType, current.AbilityId))
                {
                    bool isListed = true;

                    // A bitmask test: ModeTypeBit 3 keeps the ability in Colosseum, ModeTypeBit 1
                    // drops it. Regular decks keep every unequipped ability.
                    if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum && (current.ModeTypeBit & 2) == 0)
                    {
                        isListed = false;
                    }

                    if (isListed)
                    {
                        UIPartsMatList matList = RsGUIManager.CreateUI<UIPartsMatList>("UIPartsMatList", this.gridAbilityList.gameObject, true);
                        matList.tableParent = this.gridAbilityList;

                        bool ability_type = false;
                        UIPartsMatList.LIST_TYPE list_type = UIPartsMatList.LIST_TYPE.VALID;

                        matList.Initialize(rowIndex, ability_type, list_type, this.m_AbilityType, current.AbilityId, new Action<int>(this.SetAbility), null, false);
                        matList.Foldable(true);
                        this.m_AbilityIdList.Add(current.AbilityId);
                        // rowIndex grows only for listed abilities, so it stays equal to the
                        // position of the id just added.
                        rowIndex++;
                    }
                }
            }
        }

        this.gridAbilityList.Reposition();
        this.scrollView.ResetPosition();
        // The no-material toggle turns on when no row was added, including when the filter check
        // returns null.
        this.toggleNoMaterial.actived = (this.m_AbilityIdList.Count <= 0);
    }

    /// <summary>
    /// Refuses changes to Regular decks while OpenGvG is set. Otherwise it writes the type, slot
    /// index and chosen ability id into the shared edit state and then opens the confirm dialog.
    /// The writes must come first because the confirm dialog's Initialize reads those fields.
    /// </summary>
    private void SetAbility(int Index)
    {
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular && masterDataManager.Instance.OpenGvG)
        {
            UIDialogMsg.ShowDialog(string.Empty, "ギルドバトル開催中は\nマテリアル変更できません", UIDialog.CommandType.OK, delegate(int x)
            {
            });
        }
        else
        {
            masterDataManager.statusWork.abilityEditData.editAbilityType = this.m_AbilityType;
            masterDataManager.statusWork.abilityEditData.editAbilityIndex = this.m_EditAbilityIndex;
            masterDataManager.statusWork.abilityEditData.SetAbilityId = this.m_AbilityIdList[Index];
            UIDialogStatusAbilityChangeConfirm uIDialogStatusAbilityChangeConfirm = RsGUIManager.ReqDialog<UIDialogStatusAbilityChangeConfirm>("Ability/UIDialogStatusAbilityChangeConfirm", true, null, null);
            uIDialogStatusAbilityChangeConfirm.Initialize();
        }
    }

    private void OnClick_Close()
    {
        base.OnClick_BackButton();
    }

    private void OnClick_Filter()
    {
        UIDialogStatusAbilityFilter uIDialogStatusAbilityFilter = RsGUIManager.ReqDialog<UIDialogStatusAbilityFilter>("Ability/UIDialogStatusAbilityFilter", true, null, null);
        // SetFiltering is the filter dialog's callback, so the caption and list are rebuilt after
        // each filter change.
        uIDialogStatusAbilityFilter.Initialize(this.m_AbilityType, new Action(this.SetFiltering));
    }

    private void SetFiltering()
    {
        string text = string.Empty;
        // The captions use the label's original colour and the filter values take the label's
        // white colour set in Initialize; FilterCategory is not shown.
        text += StringConversion.SetStringColor("範囲 ", this.m_DefaultFilterColor);
        text += masterDataManager.statusWork.abilityEditData.FilterRange.GetAlias();
        text += "  ";
        text += StringConversion.SetStringColor("効果 ", this.m_DefaultFilterColor);
        text += masterDataManager.statusWork.abilityEditData.FilterType.GetAlias();

        if (this.labelFilter != null)
        {
            this.labelFilter.text = text;
        }

        this.CreateList();
    }
}
