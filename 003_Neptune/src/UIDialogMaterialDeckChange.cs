/*
 * Shows a dialog that lists the five material decks for the ability type being edited. It marks
 * which deck is current and which decks are equipped, and lets the player switch the current deck
 * through a server request. Init reads the shared ability edit state, rebuilds UserAbility, sets
 * the current deck numbers in ChangeData, and then builds the deck rows in DeckChangeInit before
 * the canvas slides in. That order matters because DeckChangeInit reads the deck numbers
 * ChangeData writes. Picking a row runs OnClick_SelectDeck, which stores the new deck number,
 * sends the change, reloads ability, deck and status data, and closes the dialog once the reload
 * succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogMaterialDeckChange : UIDialog
{
    [SerializeField]
    private UICompositeToggle cToggleAtkSkin;

    [SerializeField]
    private UIGrid gridParts;

    [SerializeField]
    private UILabel labelDeckName;

    [SerializeField]
    private UIButtonTween buttonDeckChange;

    [SerializeField]
    private UICanvasWidgetBase CanvasTop;

    [SerializeField]
    private UICanvasWidgetBase CanvasChange;

    [SerializeField]
    private UISprite spriteaBg;

    [SerializeField]
    private UIWidget widgetTopWrap;

    /// <summary>
    /// Ability type used by ChangeData and CreatePartsStatusAbility. It starts as the edited type
    /// but ChangeData forces it to Support for Colosseum decks.
    /// </summary>
    private AbilityData.eType m_SelectType;

    /// <summary>
    /// Deck number of m_SelectType as set by ChangeData and read by the type-list lookup there.
    /// </summary>
    private int currentDeckStatusIndex;

    [SerializeField]
    private UIGrid grid;

    [SerializeField]
    private UITable tableParts;

    private List<CollectionUserAbilityData> ability_data_list;

    /// <summary>
    /// Ability type listed by DeckChangeInit and compared in OnClick_SelectDeck. It is only
    /// assigned from editAbilityType, so in Colosseum it can differ from m_SelectType.
    /// </summary>
    private AbilityData.eType m_AbilityType;

    // Methods
    protected override IEnumerator Init()
    {
        this.m_SelectType = masterDataManager.statusWork.abilityEditData.editAbilityType;
        // UserAbility is rebuilt first because ChangeData writes its deck category and deck
        // numbers and then calls Change on it.
        masterDataManager.statusWork.abilityEditData.CreateUserAbility();
        // Cleared on entry; UIDialogStatusAbilityChangeConfirm sets it back to true only after a
        // material change is saved.
        masterDataManager.statusWork.abilityEditData.AbilityChangeFlag = false;
        this.ChangeData();
        // The rows are built to completion before CanvasIn, so the canvas opens over a filled
        // table.
        yield return RsUtil.StartCoroutineSafe(this, this.DeckChangeInit());
        this.CanvasChange.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        // The fade-in is started but not awaited, so OnShown returns at once.
        RsUtil.StartCoroutineSafe(this, this.StartInitAnim());
    }

    private IEnumerator StartInitAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, this.CanvasChange.FadeIn(true));
        yield break;
    }

    private void OnClick_EditCurrentDeck()
    {
        // The current screen's panel is hidden by alpha, not removed, before the ability screen is
        // requested by its name string.
        RsGUIManager.currentScreen2.panel.alpha = 0f;
        RsGUIManager.ReqScreen("UIScreenStatusAbility", true, false, false, null);
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Copies the stored deck numbers for both ability types into UserAbility, picks the one for
    /// m_SelectType, and sets the attack/support toggle to match. Colosseum decks read the
    /// Colosseum deck ids and Regular decks read the main deck ids.
    /// </summary>
    private void ChangeData()
    {
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
        {
            masterDataManager.statusWork.abilityEditData.UserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Colosseum;
            masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Action);
            masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdColosseum(AbilityData.eType.Support);
            // Colosseum always shows the Support deck here, whatever type was being edited.
            this.m_SelectType = AbilityData.eType.Support;
            this.currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
        }
        else
        {
            masterDataManager.statusWork.abilityEditData.UserAbility.DeckCategory = uAbilityDeck.eDeckCategory.Regular;
            masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Action);
            masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.Instance.GetUserAbilityDeckIdMain(AbilityData.eType.Support);
        }

        // Action turns the toggle on and uses the Action deck number; every other type falls to
        // the default branch and uses the Support deck number.
        switch (this.m_SelectType)
        {
            case AbilityData.eType.Action:
                this.cToggleAtkSkin.booleanValue = true;
                this.currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
                break;
            default:
                this.cToggleAtkSkin.booleanValue = false;
                this.currentDeckStatusIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
                break;
        }

        // Change is called after both deck numbers and the category are set, so it works from the
        // values chosen above.
        masterDataManager.statusWork.abilityEditData.UserAbility.Change();
        uAbilityTypeList userAbilityTypeList = masterDataManager.Instance.GetUserAbilityTypeList(this.currentDeckStatusIndex, this.m_SelectType);
    }

    /// <summary>
    /// Creates one icon per visible slot under ParentObj: EQUIP checks 2 slots and every other
    /// category checks 6. An invalid slot shows as an empty icon in EQUIP and is skipped elsewhere,
    /// and the first locked slot ends the loop. For example, six MYSET slots of valid, empty,
    /// invalid, locked, valid, valid produce icons for slots 0 and 1 only.
    /// </summary>
    private void CreatePartsStatusAbility(GameObject ParentObj, CollectionUserAbilityCategory.CATEGORY Category)
    {
        int slotCount;

        if (Category == CollectionUserAbilityCategory.CATEGORY.EQUIP)
        {
            slotCount = 2;
        }
        else
        {
            slotCount = 6;
        }

        int shownCount = 0;

        for (int i = 0; i < slotCount; i++)
        {
            // The same list is fetched on every pass, and abilityList[i] assumes it holds at least slotCount
            // entries.
            List<CollectionUserAbilityData> abilityList = masterDataManager.statusWork.abilityEditData.UserAbility.GetAbilityList(Category, this.m_SelectType);
            CollectionUserAbilityData collectionUserAbilityData = abilityList[i];

            UIPartsMatDeckIcon.LIST_TYPE listType = UIPartsMatDeckIcon.LIST_TYPE.EMPTY;
            bool isShown = true;

            // Invalid slots are checked before locks, so an invalid slot never counts as locked
            // and never stops the loop.
            if (collectionUserAbilityData.IsSlotInvalid == true)
            {

                if (Category == CollectionUserAbilityCategory.CATEGORY.EQUIP)
                {
                    listType = UIPartsMatDeckIcon.LIST_TYPE.EMPTY;

                }
                else
                {
                    isShown = false;
                }
            }
            else
            {
                if (collectionUserAbilityData.IsSlotLock == true)
                {
                    listType = UIPartsMatDeckIcon.LIST_TYPE.LOCK;
                    isShown = false;
                }
                else
                {
                    // An ability id of zero or below counts as an empty slot; only a positive id
                    // is checked for validity.
                    if (collectionUserAbilityData.Data.AbilityId <= 0)
                    {
                        listType = UIPartsMatDeckIcon.LIST_TYPE.EMPTY;
                    }
                    else
                    {
                        if (collectionUserAbilityData.IsInvalid)
                        {
                            listType = UIPartsMatDeckIcon.LIST_TYPE.INVALID;
                        }
                        else
                        {
                            listType = UIPartsMatDeckIcon.LIST_TYPE.VALID;
                        }
                    }
                }
            }

            if (isShown)
            {
                shownCount++;
                UIPartsMatDeckIcon uIPartsMatDeckIcon = RsGUIManager.CreateUI<UIPartsMatDeckIcon>("UIPartsMatDeckIcon", ParentObj.gameObject, true);
                // The preset is set to None and applied at once so the change takes effect on the
                // icon just created.
                uIPartsMatDeckIcon.Button.preset = UIButtonTween.Preset.None;
                uIPartsMatDeckIcon.Button.ApplyPreset();

                bool isAction = false;

                // Only EQUIP icons are created with the action flag set.
                if (Category == CollectionUserAbilityCategory.CATEGORY.EQUIP)
                {
                    isAction = true;
                }

                // The slot index i is passed in, so the ChangeAbility callback receives the index
                // of the slot that was tapped.
                uIPartsMatDeckIcon.Initialize(i, isAction, listType, this.m_SelectType, collectionUserAbilityData.Data.AbilityId, new Action<int>(this.ChangeAbility), collectionUserAbilityData, false);

                if (listType != UIPartsMatDeckIcon.LIST_TYPE.LOCK)
                {
                    uIPartsMatDeckIcon.Foldable(true);
                }
            }

            // The loop stops at the first locked slot, so slots after it are never read.
            if (listType == UIPartsMatDeckIcon.LIST_TYPE.LOCK)
            {
                break;
            }
        }
    }

    private void ChangeAbility(int _v)
    {
    }

    /// <summary>
    /// Rebuilds the table with one row per deck number 1 to 5 for m_AbilityType. Each row shows the
    /// deck name, the equip markers, a current-deck sprite and a set/max count. The rows then
    /// replace the canvas's target list 0. It reads the deck numbers ChangeData placed in
    /// UserAbility, so it must run after ChangeData.
    /// </summary>
    private IEnumerator DeckChangeInit()
    {
        this.m_AbilityType = masterDataManager.statusWork.abilityEditData.editAbilityType;

        int index = 0;

        int currentSetIndex = 0;

        if (this.m_AbilityType == AbilityData.eType.Action)
        {
            currentSetIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
        }
        else
        {
            currentSetIndex = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
        }

        // Each old row is moved out of the table before Destroy, because Unity destroys objects
        // only at the end of the frame and the rows would otherwise still be laid out by
        // Reposition below.
        foreach (Transform row in this.tableParts.GetChildList())
        {
            row.parent = base.transform.parent.parent;
            UnityEngine.Object.Destroy(row.gameObject);
        }

        // Target list 0 is cleared here and refilled with the new rows at the end, so the canvas
        // never animates destroyed widgets.
        this.CanvasChange.ClearTargetList(0, true);

        List<UIWidget> widgetList = new List<UIWidget>();

        // Deck numbers are 1-based, so i is used directly as the deck number for lookups and
        // comparisons.
        for (int i = 1; i <= 5; i++)
        {
            uAbilityTypeList ability_type_list = masterDataManager.Instance.GetUserAbilityTypeList(i, this.m_AbilityType);

            UIPartsMatDeckListItem deckListItem = RsGUIManager.CreateUI<UIPartsMatDeckListItem>("UIPartsMatDeckListItem", this.tableParts.gameObject, true);
            deckListItem.labelMatDeckTitle.text = ability_type_list.DeckName;

            // Action decks show only one marker, in the upper slot, and only on the selected
            // action deck.
            if (masterDataManager.statusWork.abilityEditData.editAbilityType == AbilityData.eType.Action)
            {
                deckListItem.toggleBg.booleanValue = false;

                if (i == masterDataManager.Instance.UserAbilityDeck.selectActionDeckNum)
                {
                    deckListItem.toggleEquipUpper.gameObject.SetActive(true);
                    // This branch runs only for Action, so the comparison is false and the upper
                    // marker is set off.
                    deckListItem.toggleEquipUpper.booleanValue = (masterDataManager.statusWork.abilityEditData.editAbilityType != AbilityData.eType.Action);
                    deckListItem.toggleEquipLabel.booleanValue = (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum);
                }
                else
                {
                    deckListItem.toggleEquipUpper.gameObject.SetActive(false);
                }

                deckListItem.toggleEquipLower.gameObject.SetActive(false);
            }
            else
            {
                deckListItem.toggleBg.booleanValue = true;

                // In Colosseum the marker slots are swapped: the support deck marker goes to the
                // lower slot and the battle tower support deck marker to the upper slot. Regular
                // decks use the reverse layout below.
                if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
                {
                    if (i == masterDataManager.Instance.UserAbilityDeck.selectSupportDeckNum)
                    {
                        deckListItem.toggleEquipLower.gameObject.SetActive(true);
                        deckListItem.toggleEquipLower.booleanValue = true;
                    }
                    else
                    {
                        deckListItem.toggleEquipLower.gameObject.SetActive(false);
                    }

                    if (i == masterDataManager.Instance.UserAbilityDeck.battleTowerSelectSupportDeckNum)
                    {
                        deckListItem.toggleEquipUpper.gameObject.SetActive(true);
                        deckListItem.toggleEquipUpper.booleanValue = true;
                        deckListItem.toggleEquipLabel.booleanValue = true;
                    }
                    else
                    {
                        deckListItem.toggleEquipUpper.gameObject.SetActive(false);
                    }
                }
                else
                {
                    // For Regular, the selected support deck takes the upper slot with the label
                    // off, and the battle tower deck takes the lower slot set off.
                    if (i == masterDataManager.Instance.UserAbilityDeck.selectSupportDeckNum)
                    {
                        deckListItem.toggleEquipUpper.gameObject.SetActive(true);
                        deckListItem.toggleEquipUpper.booleanValue = true;
                        deckListItem.toggleEquipLabel.booleanValue = false;
                    }
                    else
                    {
                        deckListItem.toggleEquipUpper.gameObject.SetActive(false);
                    }

                    if (i == masterDataManager.Instance.UserAbilityDeck.battleTowerSelectSupportDeckNum)
                    {
                        deckListItem.toggleEquipLower.gameObject.SetActive(true);
                        deckListItem.toggleEquipLower.booleanValue = false;
                    }
                    else
                    {
                        deckListItem.toggleEquipLower.gameObject.SetActive(false);
                    }
                }
            }

            // Only the row whose number equals the current deck number of m_AbilityType gets the
            // current sprite.
            if (currentSetIndex == i)
            {
                deckListItem.spriteCurrent.gameObject.SetActive(true);
            }
            else
            {
                deckListItem.spriteCurrent.gameObject.SetActive(false);
            }

            // NGUI's EventDelegate binds the handler by its name string and passes this row's deck
            // data as the argument, so renaming OnClick_SelectDeck would break the binding.
            EventDelegate.Add(deckListItem.buttonSelect.CallbackOnClick, new EventDelegate(this, "OnClick_SelectDeck", new object[]
            {
                ability_type_list
            }));

            int create_num = 6;

            int maxSetNum = 0;

            int currentSetNum = 0;

            // A separate CollectionUserAbility is loaded per row, with both deck numbers set to i,
            // so counting this deck does not change the shared UserAbility.
            CollectionUserAbility user_ability = new CollectionUserAbility();

            user_ability.CurrentDeckNumAction = i;
            user_ability.CurrentDeckNumSupport = i;

            user_ability.Change();

            // Counts the six MYSET slots: maxSetNum counts empty and valid slots, and
            // currentSetNum counts valid slots only. Invalid slots are skipped, invalid abilities
            // add to neither count, and a locked slot ends the count.
            for (int j = 0; j < create_num; j++)
            {
                UIPartsMatDeckIcon.LIST_TYPE list_type = UIPartsMatDeckIcon.LIST_TYPE.EMPTY;
                bool add_parts_flag = true;

                List<CollectionUserAbilityData> ability_data_list = user_ability.GetAbilityList(CollectionUserAbilityCategory.CATEGORY.MYSET, this.m_AbilityType);
                CollectionUserAbilityData ability_data = ability_data_list[j];

                if (ability_data.IsSlotInvalid == true)
                {
                    add_parts_flag = false;
                }
                else
                {
                    if (ability_data.IsSlotLock == true)
                    {
                        list_type = UIPartsMatDeckIcon.LIST_TYPE.LOCK;
                    }
                    else
                    {
                        if (ability_data.Data.AbilityId <= 0)
                        {
                            list_type = UIPartsMatDeckIcon.LIST_TYPE.EMPTY;
                        }
                        else
                        {
                            if (ability_data.IsInvalid)
                            {
                                list_type = UIPartsMatDeckIcon.LIST_TYPE.INVALID;
                            }
                            else
                            {
                                list_type = UIPartsMatDeckIcon.LIST_TYPE.VALID;
                            }
                        }
                    }
                }

                if (add_parts_flag)
                {
                    // For example, the slots valid, valid, empty, invalid ability, locked give
                    // currentSetNum 2 and maxSetNum 3, shown as "2" and "/3".
                    switch (list_type)
                    {
                        case UIPartsMatDeckIcon.LIST_TYPE.EMPTY:
                            maxSetNum++;
                            LogHelper.Log("======empty");
                            break;
                        case UIPartsMatDeckIcon.LIST_TYPE.NO_MASTER:
                            break;
                        case UIPartsMatDeckIcon.LIST_TYPE.LOCK:
                            break;
                        case UIPartsMatDeckIcon.LIST_TYPE.VALID:
                            currentSetNum++;
                            maxSetNum++;
                            LogHelper.Log("======valid");
                            break;
                        case UIPartsMatDeckIcon.LIST_TYPE.INVALID:
                            break;
                        default:
                            break;
                    }
                }

                // A locked slot ends the count, so slots after the first lock are not read.
                if (list_type == UIPartsMatDeckIcon.LIST_TYPE.LOCK)
                {
                    break;
                }
            }

            deckListItem.labelMatDeckCurrentSet.text = string.Format("{0}", currentSetNum);
            deckListItem.labelMatDeckCurrentMaxSet.text = "/" + string.Format("{0}", maxSetNum);

            widgetList.Add(deckListItem.GetComponent<UIWidget>());
            index++;
        }

        // Reposition runs once after all five rows are added, laying them out in creation order.
        this.tableParts.Reposition();

        LogHelper.Log("========currentsetindex: " + currentSetIndex);

        // The new rows become target list 0, which CanvasIn and the fades in this dialog then act
        // on.
        this.CanvasChange.AddTargetList(0, widgetList, null, null);

        yield break;
    }

    /// <summary>
    /// Handles a tap on a deck row. Tapping the deck that is already current does nothing.
    /// Otherwise the new deck number is stored in the shared edit state, sent to the server, and
    /// after a reload of ability, deck and user status data the dialog closes.
    /// </summary>
    private void OnClick_SelectDeck(uAbilityTypeList _v)
    {
        LogHelper.Log("========変更処理: " + _v.deckNum);

        int currentDeckNum;
        if (this.m_AbilityType == AbilityData.eType.Action)
        {
            currentDeckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction;
        }
        else
        {
            currentDeckNum = masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport;
        }

        // The comparison uses UserAbility's current deck number for m_AbilityType, as set by
        // ChangeData.
        if (currentDeckNum == _v.deckNum)
        {
            // 既に選択していたセットをタッチしたので何もしない。

        }
        else
        {
            if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
            {
                // In Colosseum the chosen number is stored as the Colosseum deck and written to
                // the Support deck number, whatever m_AbilityType is.
                masterDataManager.statusWork.abilityEditData.ColosseumDeckNum = _v.deckNum;
                masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.statusWork.abilityEditData.ColosseumDeckNum;

                List<APIRequestBase> apis = new List<APIRequestBase>();
                APIRequestUseAbilityDeckChangePvP apir = new APIRequestUseAbilityDeckChangePvP();

                // deckType and deckNum are set only for Action or Support; any other type leaves
                // the request fields at their defaults.
                if (this.m_AbilityType == AbilityData.eType.Action)
                {
                    apir.deckType = (int)this.m_AbilityType;
                    apir.deckNum = _v.deckNum;
                }
                else
                {
                    if (this.m_AbilityType == AbilityData.eType.Support)
                    {
                        apir.deckType = (int)this.m_AbilityType;
                        apir.deckNum = _v.deckNum;
                    }
                }

                apis.Add(apir);

                // The second request runs only from inside the first request's success callback,
                // so the data is reloaded after the server has applied the deck change.
                APIAgent.Instance.Access<APIResponseBase>(apis, delegate(APIResponseBase res)
                {
                    List<APIRequestBase> apis2 = new List<APIRequestBase>();
                    apis2.Add(new APIRequestAbilityList());
                    apis2.Add(new APIRequestAbilityDeckList());
                    apis2.Add(new APIRequestUserStatus());
                    APIAgent.Instance.Access<uAbilityList>(apis2, delegate(uAbilityList res2)
                    {
                       // The dialog closes only when both requests succeed; the error callbacks
                       // take no action here.
                       this.OnClick_TopDeck();
                    }, delegate(APIError e)
                    {
                    }, false, false, false, false, -1, -1, 0f, false);
                }, delegate(APIError e)
                {

                }, false, false, false, false, -1, -1, 0f, false);
            }
            else
            {
                // Regular decks store the number as the main deck of the edited type and update
                // the matching UserAbility deck number.
                if (this.m_AbilityType == AbilityData.eType.Action)
                {
                    masterDataManager.statusWork.abilityEditData.MainDeckNumAction = _v.deckNum;
                    masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumAction = masterDataManager.statusWork.abilityEditData.MainDeckNumAction;
                }
                else
                {
                    masterDataManager.statusWork.abilityEditData.MainDeckNumSupport = _v.deckNum;
                    masterDataManager.statusWork.abilityEditData.UserAbility.CurrentDeckNumSupport = masterDataManager.statusWork.abilityEditData.MainDeckNumSupport;
                }

                List<APIRequestBase> apis = new List<APIRequestBase>();
                APIRequestUseAbilityDeckChangeNormal apir = new APIRequestUseAbilityDeckChangeNormal();

                if (this.m_AbilityType == AbilityData.eType.Action)
                {
                    apir.deckType = (int)this.m_AbilityType;
                    apir.deckNum = _v.deckNum;
                }
                else
                {
                    if (this.m_AbilityType == AbilityData.eType.Support)
                    {
                        apir.deckType = (int)this.m_AbilityType;
                        apir.deckNum = _v.deckNum;
                    }
                }

                apis.Add(apir);

                APIAgent.Instance.Access<APIResponseBase>(apis, delegate(APIResponseBase res)
                {
                    List<APIRequestBase> apis2 = new List<APIRequestBase>();
                    apis2.Add(new APIRequestAbilityList());
                    apis2.Add(new APIRequestAbilityDeckList());
                    apis2.Add(new APIRequestUserStatus());
                    // The Regular path also reloads the normal mission clear count, which the
                    // Colosseum path does not.
                    apis2.Add(new APIRequestMissionNormalClearCount());
                    APIAgent.Instance.Access<uAbilityList>(apis2, delegate(uAbilityList res2)
                    {
                       this.OnClick_TopDeck();
                    }, delegate(APIError e)
                    {
                    }, false, false, false, false, -1, -1, 0f, false);
                }, delegate(APIError e)
                {

                }, false, false, false, false, -1, -1, 0f, false);
            }
        }
    }

    /// <summary>
    /// Closes the dialog through the base back-button handling once a deck change and reload have
    /// finished.
    /// </summary>
    private void OnClick_TopDeck()
    {
        base.OnClick_BackButton();
    }

    /// <summary>
    /// Blocks input with the forefront barrier, waits 0.17 seconds, fades the canvas out and moves
    /// it out, and only then removes the barrier.
    /// </summary>
    private IEnumerator co_TopDeck()
    {
        RsGUIManager.ShowBarrier(false, UIBarrier.BarrierType.Forefront);
        yield return new WaitForSeconds(0.17f);
        yield return RsUtil.StartCoroutineSafe(this, this.CanvasChange.FadeOut(false, false));
        this.CanvasChange.CanvasOut();
        RsGUIManager.HideBarrier(false, UIBarrier.BarrierType.Forefront);
        yield break;
    }
}
