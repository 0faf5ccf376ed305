/*
 * Handles a guild master handover by chaining message dialogs: confirming the appointment, then
 * confirming loss of master rights, each going on only on OK. The final notice removes every
 * dialog whatever the answer.
 */
using UnityEngine;
using WebAPI.Response;

public class UIDialogGuildMasterChange : UIDialog {

	/** 信任決定ボタン */
	private void OnClick_SelectBtn()
    {

        // Each nested callback runs only after the previous dialog closes.
        UIDialogMsg.ShowDialog(string.Empty, "ユーザNAMEをギルドマスタに任命しますか？", UIDialog.CommandType.YesNo, (x) =>
        {
            if (x == RsCommandValue.OK)
            {
                UIDialogMsg.ShowDialog(string.Empty, "あなたのマスター権限はなくなりますがよろしいですか？", UIDialog.CommandType.YesNo, (x2) =>
                {
                    if (x2 == RsCommandValue.OK)
                    {
                        // ギルドマスター交代済み
                        UIDialogMsg.ShowDialog(string.Empty, "ギルドマスターを交代しました", UIDialog.CommandType.YesNo, (x3) =>
                        {



                            RsGUIManager.RemoveDialogAll();


                        });
                    }
                });


            }
        });
    }

    private void OnClick_SelectBtnEmpty()
    {

    }
}
