/*
 * Fills the shared purchase summary view when shown and closes through the standard back handling
 * when OK is pressed.
 */
using UnityEngine;

public class UIDialogGuildBuyFinish : UIDialog
{
    [SerializeField]
    private UIViewGuildBuyConfirmSummary Script_BuyConfirmSummary;

    #region UIDialog
    protected override void OnShow()
    {
        Script_BuyConfirmSummary.ApplyParam();
    }
    #endregion

    #region UI Event
    private void OnClick_OK()
    {
        OnClick_BackButton();
    }
    #endregion
}
