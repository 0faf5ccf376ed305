/*
 * Terms of service dialog: accept and cancel both close it, and another button opens the terms
 * page in a web view.
 */
using jp.co.dortedor.library;

public class UIDialogTermsOfService : UIDialog
{
    #region Public Methods

    #endregion

    #region UIDialog

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    #endregion

    #region UI Events

    void OnClick_Accept()
    {
        // Accept and cancel close the dialog identically. Neither records any choice.
        base.OnClick_BackButton();
    }

    void OnClick_Cancel()
    {
        base.OnClick_BackButton();
    }
    #endregion

    void OnClick_OpenTerm()
    {
        // Uses the black close-button frame, whereas the raid help pages use the blue one.
        UIDialogWebView.ShowDialog("利用規約", "agreement/AgreementView/?isWebViewLaunch=1", CommandType.OK, null, UIDialogWebView.ePartsType.BGBLACKBTNCLOSE, false, false);
    }

}
