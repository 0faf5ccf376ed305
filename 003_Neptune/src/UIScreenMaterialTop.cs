/*
 * Drives the material deck screen across three views: the deck top, single-slot edit and bulk
 * edit. DispType records the current view and decides what the footer edit, remove, sort and back
 * buttons do. Init routes the footer back button for colosseum decks, prepares the ability edit
 * data, shows the top view and waits until it reports a slot count. Each view change is a
 * coroutine that fades the outgoing canvas, swaps the active parts and footer buttons, builds and
 * fades in the new view, and sets DispType only at the end, so footer taps during a transition
 * still act for the previous view.
 */
using System.Collections;
using UnityEngine;

public class UIScreenMaterialTop : UIScreen
{
    /// <summary>
    /// TOP_COLOSSEUM is a top view whose back button leaves without marking UIScreenMyStatus to
    /// return here.
    /// </summary>
    public enum DISP_TYPE
    {
        TOP = 0,
        TOP_COLOSSEUM,
        EDIT,
        EDIT_BULK
    }

    [SerializeField]
    private UICanvasWidgetBase canvas;

    [SerializeField]
    private UICanvasWidgetBase canvasHideTop;

    [SerializeField]
    private UICanvasWidgetBase canvasHideEdit;

    [SerializeField]
    private UICanvasWidgetBase canvasHideBulk;

    [SerializeField]
    private UICanvasWidgetBase canvas2;

    [SerializeField]
    private GameObject Footer;

    [SerializeField]
    private UIPartsMaterialDeckTop DeckTop;

    [SerializeField]
    private UIPartsMaterialDeckEdit DeckEdit;

    [SerializeField]
    private UIPartsMaterialDeckEditBulk DeckEditBulk;

    [SerializeField]
    private GameObject Button_Edit;

    [SerializeField]
    private GameObject Button_EditBulk;

    [SerializeField]
    private GameObject Button_Sort;

    [SerializeField]
    private GameObject Button_Remove;

    [SerializeField]
    private GameObject Button_Back;

    private DISP_TYPE m_DispType;

    private UIPartsPocoSystem pocoSys;

    private bool m_Inited;

    /// <summary>
    /// The setter turns TOP into TOP_COLOSSEUM while the colosseum mode is selected, so assigning
    /// TOP can read back as TOP_COLOSSEUM.
    /// </summary>
    public DISP_TYPE DispType
    {
        get
        {
            return m_DispType;
        }
        set
        {
            m_DispType = value;
            if (m_DispType == DISP_TYPE.TOP && masterDataManager.statusWork.currentSelectMode == StatusWork.eMystatusMode.TYPE_COLOSSEUM)
            {
                m_DispType = DISP_TYPE.TOP_COLOSSEUM;
            }
        }
    }

    protected override IEnumerator Init()
    {
        // The pooled list item prefab is released in OnDestroy, so these two calls stay paired.
        RsGUIManager.PoolPrefabUI<UIPartsMaterialListItem>("UIPartsMaterialListItem");
        pocoSys = UIPartsPocoSystem.Create(Footer);
        UIPartsCommonBack back = UIPartsCommonBack.Create(Footer);
        // Colosseum decks send the back button to the battle league screen when IsFromBattleLeague
        // is set, and to the colosseum top otherwise; the battle league case also gets an explicit
        // screen request.
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Colosseum)
        {
            UIPartsCommonBack.category screenButtonType = (masterDataManager.statusWork.IsFromBattleLeague ? UIPartsCommonBack.category.BATTLELEAGUE : UIPartsCommonBack.category.PVP);
            string screenName = ((!masterDataManager.statusWork.IsFromBattleLeague) ? "Colosseum/UIScreenColosseumTop" : "Colosseum/Pvp/UIScreenBattleLeague");
            back.ForceSetButton(screenName, (int)screenButtonType);
            if (masterDataManager.statusWork.IsFromBattleLeague)
            {
                back.ForceSetButtonFunc(delegate
                {
                    RsGUIManager.ReqScreen<UIScreenBattleLeague>("Colosseum/Pvp/UIScreenBattleLeague", true, false, false, null);
                }, (int)screenButtonType);
            }
            DispType = DISP_TYPE.TOP_COLOSSEUM;
        }

        yield return null;
        // Builds the working ability data that the deck views read, then clears the change flag
        // and sort state before any view is built.
        masterDataManager.statusWork.abilityEditData.CreateUserAbility();
        masterDataManager.statusWork.abilityEditData.AbilityChangeFlag = false;
        masterDataManager.statusWork.abilityEditData.SortClear();
        DeckTop.gameObject.SetActive(true);
        DeckEdit.gameObject.SetActive(false);
        DeckEditBulk.gameObject.SetActive(false);
        yield return null;
        // Taps on a slot or on the bulk control route to the edit transitions; they are set before
        // SetView builds the top view.
        DeckTop.itemTapCallback = ChangeMaterialEdit;
        DeckTop.bulkTapCallback = ChangeMaterialEditBulk;
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.SetView());
        // Waits frame by frame until the top view reports slots; OnShown reads this count to pick
        // the tutorial script.
        while (DeckTop.SlotNum == 0)
        {
            yield return null;
        }

        canvas.CanvasIn();
        m_Inited = false;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        RsGUIManager.ReleasePrefabUI("UIPartsMaterialListItem");
    }

    protected override void OnShown()
    {
        // Only the plain top view runs the tutorial; the slot count picks the script: below 3 uses
        // _1, 3 or 4 uses _2, and 5 or more uses _3; for example 4 slots gives _2.
        if (DispType == DISP_TYPE.TOP && RsSingleton<TutorialManager>.Instance.CheckBootSubTutorial(TutorialManager.SUB_TUTORIAL_ID.STATUS_MATERIALEQUIP))
        {
            LogHelper.Log("dev_log >>>>> DeckTop.SlotNum : " + DeckTop.SlotNum);
            string tutorial_script_id = "TALK_SUB_STATUS_MATERIAL_EQUIP";
            if (DeckTop.SlotNum < 3)
            {
                tutorial_script_id = "TALK_SUB_STATUS_MATERIAL_EQUIP_1";
            }
            else if (DeckTop.SlotNum < 5)
            {
                tutorial_script_id = "TALK_SUB_STATUS_MATERIAL_EQUIP_2";
            }
            else
            {
                tutorial_script_id = "TALK_SUB_STATUS_MATERIAL_EQUIP_3";
            }

            RsSingleton<TalkManager>.Instance.ResetCloseTalk(false);
            RsSingleton<TalkManager>.Instance.SetEventData(base.gameObject.transform, "evt_talk_tutorial_001");
            // When the talk ends, the sub-tutorial is reported finished with an empty completion
            // callback.
            RsSingleton<TalkManager>.Instance.StartTalk(tutorial_script_id, delegate
            {
                RsSingleton<TutorialManager>.Instance.AccessSubTutorialEnd(TutorialManager.SUB_TUTORIAL_ID.STATUS_MATERIALEQUIP, delegate
                {
                });
            });
        }
        // Fades the main canvas in first, then plays the top view's own animation.
        RsUtil.StartCoroutineSafe(this, co_ShownCanvasAnim());
    }

    private IEnumerator co_ShownCanvasAnim()
    {
        yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.StartCanvasAnim());
    }

    /// <summary>
    /// Walks back from the tapped index to the first slot that holds an ability or follows one;
    /// with ids [5,7,0,0,0], tapping 4 edits index 2, tapping 1 stays at 1, and all-empty slots end
    /// at 0.
    /// </summary>
    public void ChangeMaterialEdit(int _idx)
    {
        CollectionUserAbility ability = masterDataManager.statusWork.abilityEditData.UserAbility;
        System.Collections.Generic.List<CollectionUserAbilityData> abilityData =
            ability.GetAbilityList(CollectionUserAbilityCategory.CATEGORY.MYSET, masterDataManager.statusWork.abilityEditData.editAbilityType);

        // 装備数を装備開始位置として設定
        for (; _idx > 0; _idx--)
        {
            if (abilityData[_idx].Data.AbilityId > 0 || abilityData[_idx - 1].Data.AbilityId > 0) break;
        }

        CollectionUserAbilityData material = abilityData[_idx];
        // Zero means an empty slot, which co_ChangeMaterialEdit uses to show the edit button
        // instead of remove.
        DeckEdit.BeforeMaterialId = material.Data.AbilityId;
        DeckEdit.BackCallback = OnClick_FooterBackButton;
        DeckEdit.EditIndex = _idx;
        RsUtil.StartCoroutineSafe(this, co_ChangeMaterialEdit());
    }

    private IEnumerator co_ChangeMaterialEdit()
    {
        // The target canvas is prepared and the top canvas must finish fading out before the
        // active parts are swapped.
        canvasHideEdit.CanvasIn();
        canvasHideTop.CanvasOut();
        yield return RsUtil.StartCoroutineSafe(this, canvasHideTop.FadeOut());
        DeckTop.gameObject.SetActive(false);
        DeckEdit.gameObject.SetActive(true);
        if (DeckEdit.BeforeMaterialId == 0)
        {
            Button_Edit.SetActive(true);
            Button_Remove.SetActive(false);
        }
        else
        {
            Button_Edit.SetActive(false);
            Button_Remove.SetActive(true);
        }

        // The sort button appears only for Regular decks; the return transitions hide it again.
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular)
        {
            Button_Sort.SetActive(true);
        }

        yield return RsUtil.StartCoroutineSafe(this, DeckEdit.SetView());
        yield return RsUtil.StartCoroutineSafe(this, canvasHideEdit.FadeIn());
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, DeckEdit.StartCanvasAnim());
        DispType = DISP_TYPE.EDIT;
    }

    public void ChangeMaterialEditBulk()
    {
        DeckEditBulk.BackCallback = OnClick_FooterBackButton;
        RsUtil.StartCoroutineSafe(this, co_ChangeMaterialEditBulk());
    }

    /// <summary>
    /// Bulk edit shows its own edit button and never the remove button.
    /// </summary>
    private IEnumerator co_ChangeMaterialEditBulk()
    {
        canvasHideBulk.CanvasIn();
        canvasHideTop.CanvasOut();
        yield return RsUtil.StartCoroutineSafe(this, canvasHideTop.FadeOut());
        DeckTop.gameObject.SetActive(false);
        DeckEditBulk.gameObject.SetActive(true);
        Button_Edit.SetActive(false);
        Button_EditBulk.SetActive(true);
        Button_Remove.SetActive(false);
        if (masterDataManager.statusWork.abilityEditData.SelectingDeckCategory == uAbilityDeck.eDeckCategory.Regular)
        {
            Button_Sort.SetActive(true);
        }

        yield return RsUtil.StartCoroutineSafe(this, DeckEditBulk.SetView());
        yield return RsUtil.StartCoroutineSafe(this, canvasHideBulk.FadeIn());
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, DeckEditBulk.StartCanvasAnim());
        DispType = DISP_TYPE.EDIT_BULK;
    }

    /// <summary>
    /// Returns from single edit by fading that canvas out and hiding every footer action button;
    /// setting TOP may become TOP_COLOSSEUM through the setter.
    /// </summary>
    private IEnumerator co_ChangeMaterialDeckTop()
    {
        canvasHideTop.CanvasIn();
        canvasHideEdit.CanvasOut();
        yield return RsUtil.StartCoroutineSafe(this, canvasHideEdit.FadeOut());
        DeckTop.gameObject.SetActive(true);
        DeckEdit.gameObject.SetActive(false);
        DeckEditBulk.gameObject.SetActive(false);
        Button_Edit.SetActive(false);
        Button_EditBulk.SetActive(false);
        Button_Sort.SetActive(false);
        Button_Remove.SetActive(false);
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.SetView());
        yield return RsUtil.StartCoroutineSafe(this, canvasHideTop.FadeIn());
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.StartCanvasAnim());
        DispType = DISP_TYPE.TOP;
    }

    /// <summary>
    /// Returns from bulk edit in the same way, fading the bulk canvas out instead.
    /// </summary>
    private IEnumerator co_BulkChangeMaterialDeckTop()
    {
        canvasHideTop.CanvasIn();
        canvasHideBulk.CanvasOut();
        yield return RsUtil.StartCoroutineSafe(this, canvasHideBulk.FadeOut());
        DeckTop.gameObject.SetActive(true);
        DeckEdit.gameObject.SetActive(false);
        DeckEditBulk.gameObject.SetActive(false);
        Button_Edit.SetActive(false);
        Button_EditBulk.SetActive(false);
        Button_Sort.SetActive(false);
        Button_Remove.SetActive(false);
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.SetView());
        yield return RsUtil.StartCoroutineSafe(this, canvasHideTop.FadeIn());
        yield return null;
        yield return RsUtil.StartCoroutineSafe(this, DeckTop.StartCanvasAnim());
        DispType = DISP_TYPE.TOP;
    }

    /// <summary>
    /// Forwards to whichever edit view is current; in the top views the tap does nothing.
    /// </summary>
    private void OnClick_FooterEditButton()
    {
        if (DispType == DISP_TYPE.EDIT)
        {
            DeckEdit.OnClick_Edit();
        }
        else if (DispType == DISP_TYPE.EDIT_BULK)
        {
            DeckEditBulk.OnClick_Edit();
        }
    }

    /// <summary>
    /// Removal exists only in single-slot edit.
    /// </summary>
    private void OnClick_FooterRemoveButton()
    {
        if (DispType == DISP_TYPE.EDIT)
        {
            DeckEdit.OnClick_Remove();
        }
    }

    /// <summary>
    /// Also registered as the edit views' BackCallback. From the top views it leaves for
    /// UIScreenMyStatus, and only plain TOP marks that screen with IsBackToMaterial; from either
    /// edit view it returns to the top view.
    /// </summary>
    private void OnClick_FooterBackButton()
    {
        Debug.LogWarning("@@@@ OnClick_FooterBackButton : m_DispType = " + DispType);
        if (DispType == DISP_TYPE.TOP)
        {
            System.Action<UIScreenMyStatus> action = delegate(UIScreenMyStatus _myStatus)
            {
                _myStatus.IsBackToMaterial = true;
            };
            RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, action);
        }
        else if (DispType == DISP_TYPE.TOP_COLOSSEUM)
        {
            RsGUIManager.ReqScreen<UIScreenMyStatus>("UIScreenMyStatus", true, false, false, null);
        }
        else if (DispType == DISP_TYPE.EDIT)
        {
            RsUtil.StartCoroutineSafe(this, co_ChangeMaterialDeckTop());
        }
        else if (DispType == DISP_TYPE.EDIT_BULK)
        {
            RsUtil.StartCoroutineSafe(this, co_BulkChangeMaterialDeckTop());
        }
    }

    private void OnClick_SortButton()
    {
        UIDialogMaterialSort uIDialogMaterialSort = RsGUIManager.ReqDialog<UIDialogMaterialSort>("Ability/UIDialogMaterialSort", true);
        // After sorting, only the edit view that is showing rebuilds its list.
        uIDialogMaterialSort.Callback = ExecSortCallback;
    }

    private void ExecSortCallback()
    {
        if (DispType == DISP_TYPE.EDIT)
        {
            DeckEdit.ResetList();
        }
        else if (DispType == DISP_TYPE.EDIT_BULK)
        {
            DeckEditBulk.ResetList();
        }
    }

    private void OnClick_HelpButton()
    {
        UIDialogWebView.ShowDialog("ヘルプ", "help/HelpView/?helpId=3&isWebViewLaunch=1&id=section07", UIDialog.CommandType.OK);
    }
}
