/*
 * Shows the current transfer code and can issue a new one. Init waits on a server request for the
 * existing login key, password and expiry, and fills the labels from it. If no response arrived,
 * it blanks the labels and shows "---" as the expiry. It brings the canvas in only after that. The
 * publish button requests a new code and reports it in a message whose OK clears the dialogs.
 */
using System.Collections;
using UnityEngine;

#region MASTER DATA
#endregion

//****************************************
// UI Class
//****************************************

public class UIDialogDataTransPubCode : UIDialog
{
    #region Editor
    #endregion

    #region Properties
    [SerializeField]
    private UICanvasWidgetBase canvas;
    [SerializeField]
    private UILabel Label_userCode;
    [SerializeField]
    private UILabel Label_transferCode;
    [SerializeField]
    private UILabel Label_expireTime;
    #endregion

    #region Unity functions

    protected override IEnumerator Init()
    {
        // 発行データの取得
        APIResponseDataTransPubCodeGet _res = null;

        // 引き継ぎコードを取りに行く
        APIRequestDataTransPubCodeGet req = new APIRequestDataTransPubCodeGet();

        // Yielding on Access makes Init wait for the request to finish before _res is read.
        yield return APIAgent.Instance.Access(req, new APIAccessBase.SuccessCallback<APIResponseDataTransPubCodeGet>(x =>
        {
            _res = x;
        }), err => { });

        if(_res != null)
        {
            Label_userCode.text = _res.loginKey;
            Label_transferCode.text = _res.loginPass;
            // With this pattern the month, day and hour are not zero-padded, but the minutes are.
            Label_expireTime.text = string.Format("有効期限：{0}", UtilsOmega.ToTimeFormat(_res.expire, "yyyy/M/d H:mm"));
        }
        else
        {
            Label_userCode.text = string.Empty;
            Label_transferCode.text = string.Empty;
            Label_expireTime.text = string.Format("有効期限：{0}", "---");
        }

        // The canvas comes in only after the labels are filled, so it never shows stale or empty
        // text on success.
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn());
    }

    #endregion

    #region Events

    private void OnClick_PubExec()
    {
        APIRequestDataTransPubCode req = new APIRequestDataTransPubCode();
        APIAgent.Instance.Access(req, new APIAccessBase.SuccessCallback<APIResponseDataTransPubCode>(OnSuccess_Pub), err => { });
    }

    //--------------------------------
    // Access
    //--------------------------------

    private void OnSuccess_Pub(APIResponseDataTransPubCode res)
    {
        string userCode = res.userCode;
        string transferCode = res.transferCode;
        // Uses the same date pattern as Init, so both expiry displays match.
        string expire = UtilsOmega.ToTimeFormat(res.expireTime, "yyyy/M/d H:mm");

        string msg = masterDataManager.Instance.MessageForKey("DATATRANS_CODE_PUBLISHED");
        // The master-data template receives the user code as {0}, the transfer code as {1} and the
        // expiry as {2}.
        msg = string.Format(msg, userCode, transferCode, expire);

        UIDialogMsg dialog = UIDialogMsg.ShowDialog(string.Empty, msg, UIDialogMsg.CommandType.OK, x =>
        {
            // Closing the confirmation clears every dialog, this one included, rather than
            // returning to it.
            RsGUIManager.RemoveDialogAll(true);
        });
    }

    #endregion
}
