/*
 * Confirmation dialog for a summon choice. Its title and the confirm action both depend on the
 * process type stored in masterDataManager, which the calling dialog must set before requesting
 * this one. Init picks the title text for that type. Confirm moves to the deck selection screen
 * and removes all dialogs. The lifecycle overrides only forward to the base class.
 */
using System.Collections;
using jp.co.dortedor.library;
using UnityEngine;

public class UIDialogSummonDetails : UIDialog
{
    #region SerializeField
    [SerializeField]
    protected UILabel labelTitle;
    #endregion

    #region Protected Methods

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnShown()
    {
        base.OnShown();
    }

    protected override void OnHidden()
    {
        base.OnHidden();
    }

    #endregion

    #region UIDialog

    protected override IEnumerator Init()
    {
        // Only the two listed process types set a title. For any other value the label keeps its
        // existing text.
        switch(masterDataManager.Instance.CurrentSummonDetailType)
        {
            case masterDataManager.ProcessType.DeckSelectSummon:
                {
                    labelTitle.text = "この召喚獣を設定しますか？";
                    break;
                }
            case masterDataManager.ProcessType.DeckAutoEditBySummon:
                {
                    labelTitle.text = "この召喚獣からデッキを作成しますか？";
                    break;
                }
        }
        yield break;
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    #endregion

    /// <summary>
    /// Both process types currently lead to the same deck-select screen. The type read here is the
    /// one set before this dialog was requested.
    /// </summary>
    public void OnClick_ConfirmButton()
    {
        switch (masterDataManager.Instance.CurrentSummonDetailType)
        {
            case masterDataManager.ProcessType.DeckSelectSummon:
                {
                    // The new screen is requested first, and then every open dialog, this one
                    // included, is removed.
                    RsGUIManager.ReqScreen("UIScreenDeckSelect", true, false, false, null);
                    RsGUIManager.RemoveDialogAll(true);
                    break;
                }
            case masterDataManager.ProcessType.DeckAutoEditBySummon:
                {
                    RsGUIManager.ReqScreen("UIScreenDeckSelect", true, false, false, null);
                    RsGUIManager.RemoveDialogAll(true);
                    break;
                }
        }
    }
}
