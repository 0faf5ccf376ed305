/*
 * Dialog that shows a campaign's title and time and takes a serial code. The two setters write
 * straight into the labels. OK logs the entry, shows a completion message and removes this dialog.
 */
using UnityEngine;

public class UIDialogSerialCodeInput : UIDialog
{
    [SerializeField]
    private UILabel labelTitle;

    [SerializeField]
    private UILabel labelTime;

    [SerializeField]
    private UIInput inputSerial;

    public string campaignTitle
    {
        set
        {
            labelTitle.text = value;
        }
    }

    public string campaignTime
    {
        set
        {
            labelTime.text = value;
        }
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public void OnChange()
    {
        LogHelper.Log(inputSerial.value);
    }

    public override void OnClick_BackButton()
    {
        base.OnClick_BackButton();
    }

    private void OnClick_OK()
    {
        LogHelper.Log(inputSerial.value);
        UIDialogMsg.ShowDialog(string.Empty, "コード入力完了プレゼントを受け取りました。", UIDialog.CommandType.OK, delegate
        {
        });
        // The dialog removes itself directly through RsGUIManager rather than through the
        // back-button path.
        RsGUIManager.RemoveDialog(this);
    }
}
