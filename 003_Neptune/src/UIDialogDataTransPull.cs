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
        RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
    }

    #endregion

    #region Events

    private void OnClick_PullCode()
    {
        // Loads the prefab at the Pull path but uses it through the UIDialogDataTransPubCode
        // component, so that prefab needs that component.
        UIDialogDataTransPubCode dialog =
            RsGUIManager.ReqDialog<UIDialogDataTransPubCode>(
                "Others/UIDialogDataTransPullCode",
                true);
    }
    private void OnClick_PullMail()
    {
        // Likewise, the Pull mail prefab is used through the UIDialogDataTransPubMail component.
        UIDialogDataTransPubMail dialog =
            RsGUIManager.ReqDialog<UIDialogDataTransPubMail>(
                "Others/UIDialogDataTransPullMail",
                true);
    }
    #endregion
}
