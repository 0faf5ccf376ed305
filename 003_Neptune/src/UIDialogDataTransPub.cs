/*
 * Shows the menu for publishing transfer data: the canvas is brought in during Init and faded in
 * once the dialog is shown. The code button opens the code-publishing dialog directly. The mail
 * button first asks the server for the registered mail address. It then either shows that address
 * with an option to change it or goes straight to the mail registration dialog.
 */
using System.Collections;
using UnityEngine;

#region MASTER DATA
#endregion

//****************************************
// UI Class
//****************************************

public class UIDialogDataTransPub : UIDialog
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
        // CanvasIn runs synchronously, so the coroutine ends at once with nothing to wait for.
        yield break;
    }

    protected override void OnShown()
    {
        // The fade runs as its own coroutine on this component, so OnShown returns without waiting
        // for it to finish.
        RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
    }

    #endregion

    #region Events

    private void OnClick_PubCode()
    {
        UIDialogDataTransPubCode dialog =
            RsGUIManager.ReqDialog<UIDialogDataTransPubCode>(
                "Others/UIDialogDataTransPubCode",
                true);
    }
    private void OnClick_PubMail()
    {
        APIRequestDataTransPubMailGet req = new APIRequestDataTransPubMailGet();
        APIAgent.Instance.Access(req,
                                 new APIAccessBase.SuccessCallback<APIResponseDataTransPubMailGet>(OnSuccess_PubMailGet),
                                 err => { });
    }

    //--------------------------------
    // Access
    //--------------------------------

    private void OnSuccess_PubMailGet(APIResponseDataTransPubMailGet res)
    {
        // Open dialogs are cleared before either branch below opens the next dialog, so the result
        // replaces the menu rather than stacking on top of it.
        RsGUIManager.RemoveDialogAll(true);

        // A registered address counts only when the response exists, result is exactly 1 and mail
        // is non-empty. Any other case, such as result 0 or an empty mail, opens the registration
        // dialog instead.
        if (res != null && res.result == 1 && !string.IsNullOrEmpty(res.mail))
        {
            string msg = string.Format("データ引き継ぎ登録確認・変更\n\n登録メールアドレス\n{0}", res.mail);
            UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, msg, UIDialogMsg.CommandType.OkCancel, x =>
            {
                // Only OK goes on to the registration dialog; any other command does nothing
                // further in this callback.
                if(x == RsCommandValue.OK)
                {
                    RsGUIManager.RemoveDialogAll(true);

                    UIDialogDataTransPubMail nextDialog =
                        RsGUIManager.ReqDialog<UIDialogDataTransPubMail>(
                            "Others/UIDialogDataTransPubMail",
                            true);
                }
            });
            // Relabels the OK and Cancel buttons as change registration and close.
            dialog.SetButtons("登録内容\n変更", "閉じる");
        }
        else
        {
            UIDialogDataTransPubMail dialog =
                RsGUIManager.ReqDialog<UIDialogDataTransPubMail>(
                    "Others/UIDialogDataTransPubMail",
                    true);
        }
    }

    #endregion
}
