/*
 * Per-message action menu. Each button first removes this dialog, then acts on the userId of
 * MessageItem, so MessageItem must be set before any button is clicked.
 */
using UnityEngine;

public class UIDialogSocialBtnList : UIDialog {
    public uSocialMessageItem MessageItem {
        get;
        set;
    }

    private void OnClick_ProfButton()
    {
        RsGUIManager.RemoveDialog(this);
        // The target user is stored in the shared profile work before the profile dialog is
        // requested.
        masterDataManager.profileWork.TargetUserId = this.MessageItem.userId;
        RsGUIManager.ReqDialog("Profile/UIDialogCommonProfile", true);
    }

    private void OnClick_MessagButton()
    {
        RsGUIManager.RemoveDialog(this);
        masterDataManager.profileWork.TargetUserId = this.MessageItem.userId;
        UIDialogProfileMessageSend dialogProfileMessageSend =  RsGUIManager.ReqDialog<UIDialogProfileMessageSend>( "Profile/UIDialogProfileMessageSend", true );

    }
    private void OnClick_YellButton()
    {
        RsGUIManager.RemoveDialog(this);
        // Sends a cheer to the message's user. On success a confirmation message box is shown, and
        // the error callback does nothing.
        APIRequestUserAreSend request = new APIRequestUserAreSend();
        request.targetUserId = this.MessageItem.userId;
        APIAgent.Instance.Access<APIResponseBase>(request, res =>
            {
                UIDialogMsg.ShowDialog( string.Empty, "エールを送りました", UIDialog.CommandType.OK, (int x) => { } );
            }, error =>
            {
            });

    }
}
