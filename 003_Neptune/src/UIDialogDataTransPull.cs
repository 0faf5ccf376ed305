/*
 * Shows the menu for pulling transferred data. Init brings the canvas in, and OnShown fades it in.
 * Its two buttons open either the code-entry dialog or the mail-based dialog.
 */
using System.Collections;
using UnityEngine;

#region MASTER DATA
#endregion

//****************************************
// UI Class
//****************************************

public class UIDialogDataTransPull : UIDialog
{
    #region Editor
    #endregion

    #region Properties
    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UIInput Input_userCode;
    [SerializeField]
    private UIInput Input_transferCode;
    #endregion

    #region Unity functions

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        // The fade is started as a separate coroutine, so showing the dialog does not wait for it.
        RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
    }

    #endregion

    #region Events

    private void OnClick_PullCode()
    {
        // Opens the code dialog by its resource path without clearing this menu first, unlike the
        // mail flow in the publish menu.
        UIDialogDataTransPullCode dialog =
            RsGUIManager.ReqDialog<UIDialogDataTransPullCode>(
                "Others/UIDialogDataTransPullCode",
                true);
    }
    private void OnClick_PullMail()
    {
        UIDialogDataTransPullMail dialog =
            RsGUIManager.ReqDialog<UIDialogDataTransPullMail>(
                "Others/UIDialogDataTransPullMail",
                true);
    }
    #endregion
}
