/*
 * Shows the current ability of one material slot next to the replacement chosen in
 * UIDialogStatusAbilityChange, and saves the change when confirmed. Initialize reads the type,
 * slot index and new ability id from the shared edit state that SetAbility wrote just before.
 * OnClick_Ok rebuilds the full action and support id lists with only the edited slot replaced and
 * passes them to UIScreenStatusAbility.SaveAbility. On success a message is shown, the shared
 * AbilityChangeFlag is set, and all dialogs are closed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogStatusAbilityChangeConfirm : UIDialog
{
    [SerializeField]
    private GameObject objPartsBasePointBefore;

    [SerializeField]
    private GameObject objPartsBasePointAfter;

    private AbilityData.eType m_AbilityType;

    private int m_EditAbilityIndex;

    private int m_SetAbilityId;

    // Methods
    public void Initialize()
    {
        // Both anchor scales are saved here and written back after the rows are created, so adding
        // children does not leave the anchors with a changed scale.
        Vector3 localScale = this.objPartsBasePointBefore.transform.localScale;
        Vector3 localScale2 = this.objPartsBasePointAfter.transform.localScale;
        this.m_AbilityType = masterDataManager.statusWork.abilityEditData.editAbilityType;
        this.m_EditAbilityIndex = masterDataManager.statusWork.abilityEditData.editAbilityIndex;
        this.m_SetAbilityId = masterDataManager.statusWork.abilityEditData.SetAbilityId;
        List<CollectionUserAbilityData> abilityListMySet = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(this.m_AbilityType);
        // The "before" ability is the one now in the edited slot of the current MySet list; the
        // index must be within that list.
        int abilityId = abilityListMySet[this.m_EditAbilityIndex].Data.AbilityId;
        int abilityId2 = this.m_SetAbilityId;
        uJobListData userJob = masterDataManager.Instance.UserJob;

        // Pass 0 builds the before row from the slot's current id and pass 1 builds the after row
        // from the chosen id. Both rows use index 0, no callback and detail mode.
        for (int i = 0; i < 2; i++)
        {
            UIPartsMatList uIPartsMatList;

            if (i == 0)
            {
                uIPartsMatList = RsGUIManager.CreateUI<UIPartsMatList>("UIPartsMatList", this.objPartsBasePointBefore, true);
            }
            else
            {
                uIPartsMatList = RsGUIManager.CreateUI<UIPartsMatList>("UIPartsMatList", this.objPartsBasePointAfter, true);
            }

            UIPartsMatList.LIST_TYPE list_type = UIPartsMatList.LIST_TYPE.VALID;
            int abilityId3;

            if (i == 0)
            {
                abilityId3 = abilityId;
            }
            else
            {
                abilityId3 = abilityId2;
            }

            bool ability_type = false;
            uIPartsMatList.Initialize(0, ability_type, list_type, this.m_AbilityType, abilityId3, null, null, false);
            uIPartsMatList.SetDetailMode(true);

        }

        this.objPartsBasePointBefore.transform.localScale = localScale;
        this.objPartsBasePointAfter.transform.localScale = localScale2;
    }

    private void ShowChangeInvalidDialog()
    {
        UIDialogMsg.ShowDialog(string.Empty, "ギルドバトル中は\nマテリアルの変更はできません", UIDialog.CommandType.OK, delegate(int x)
        {
        });
    }

    private void OnClick_Close()
    {
        base.OnClick_BackButton();
    }

    private void OnClick_Ok()
    {
        // Same guard as UIDialogStatusAbilityChange.SetAbility: changes to Regular decks are
        // refused while OpenGvG is set.
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular && masterDataManager.Instance.OpenGvG)
        {
            UIDialogMsg.ShowDialog(string.Empty, "ギルドバトル中は\nマテリアルの変更はできません", UIDialog.CommandType.OK, delegate(int x)
            {
            });
        }
        else
        {
            List<CollectionUserAbilityData> obj;
            List<int> action_list = new List<int>();
            List<int> support_list = new List<int>();

            // The deck being saved is the current deck of the edited type, taken from UserAbility.
            int currentDeckNum;

            if (this.m_AbilityType == AbilityData.eType.Action)
            {
                currentDeckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
            }
            else
            {
                currentDeckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
            }

            LogHelper.Log(">>>>> Action");
            int n = 0;
            // Both type lists are rebuilt in full because SaveAbility takes the action and support
            // ids together. Only the list of m_AbilityType has its entry at m_EditAbilityIndex
            // replaced.
            obj = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(AbilityData.eType.Action);

            foreach (CollectionUserAbilityData current in obj)
            {
                int abilityId;

                if (this.m_AbilityType == AbilityData.eType.Action && n == this.m_EditAbilityIndex)
                {
                    abilityId = this.m_SetAbilityId;
                    LogHelper.Log(string.Concat(new object[]
                    {
                        ">>>>> deckNum : ",
                        currentDeckNum,
                        " / abilityId : ",
                        current.Data.AbilityId,
                        " -> ",
                        this.m_SetAbilityId
                    }));
                }
                else
                {
                    abilityId = current.Data.AbilityId;
                    LogHelper.Log(string.Concat(new object[]
                    {
                        ">>>>> deckNum : ",
                        currentDeckNum,
                        " / abilityId : ",
                        current.Data.AbilityId
                    }));
                }

                action_list.Add(abilityId);
                n++;
            }

            LogHelper.Log(">>>>> Support");
            n = 0;
            obj = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityListMySet(AbilityData.eType.Support);

            foreach (CollectionUserAbilityData current2 in obj)
            {
                int abilityId2;

                // For example, editing Support slot 2 with support ids 10, 11, 12, 13 and new id
                // 99 sends 10, 11, 99, 13, and the action ids are sent unchanged.
                if (this.m_AbilityType == AbilityData.eType.Support && n == this.m_EditAbilityIndex)
                {
                    abilityId2 = this.m_SetAbilityId;
                    LogHelper.Log(string.Concat(new object[]
                    {
                        ">>>>> deckNum : ",
                        currentDeckNum,
                        " / abilityId : ",
                        current2.Data.AbilityId,
                        " -> ",
                        this.m_SetAbilityId
                    }));
                }
                else
                {
                    abilityId2 = current2.Data.AbilityId;
                    LogHelper.Log(string.Concat(new object[]
                    {
                        ">>>>> deckNum : ",
                        currentDeckNum,
                        " / abilityId : ",
                        current2.Data.AbilityId
                    }));
                }

                support_list.Add(abilityId2);
                n++;
            }
            // The deck's current name is read and passed back to SaveAbility along with the two id
            // lists.
            uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList(currentDeckNum, this.m_AbilityType);

            // The 1-based deck number is cast straight to the DECK_NUM enum.
            UIScreenStatusAbility.SaveAbility(this, (uAbilityDeck.DECK_NUM)currentDeckNum, this.m_AbilityType, userAbilityTypeList.DeckName, action_list, support_list, new Action(this.OnSuccessCallback), new Action(this.OnErrorCallback), false);
        }


    }

    /// <summary>
    /// After the player dismisses the result message, AbilityChangeFlag is set, which
    /// UIDialogMaterialDeckChange clears again in Init, and every open dialog is removed.
    /// </summary>
    private void OnSuccessCallback()
    {
        UIDialogMsg.ShowDialogForKey("US_MATERIAL_CHANGE_RESULT", delegate(int x)
        {
            masterDataManager.statusWork.abilityEditData.AbilityChangeFlag = true;
            RsGUIManager.RemoveDialogAll(true, null, false);
        });
    }

    private void OnErrorCallback()
    {
    }

}
