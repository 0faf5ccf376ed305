/*
 * Settings menu dialog. Init puts the canvas in and OnShown fades it in. Each remaining button
 * opens a sub-settings dialog by its resource path under Others. The clear button asks for
 * confirmation before clearing Unity's cache.
 */
using System.Collections;
using UnityEngine;

public class UIDialogSetting : UIDialog
{
    [SerializeField]
    private UICanvasWidgetBase canvas;

    protected override IEnumerator Init()
    {
        canvas.CanvasIn();
        yield break;
    }

    protected override void OnShown()
    {
        base.OnShown();
        RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
    }

    private void OnClick_Sound()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingSound");
    }

    private void OnClick_Push()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingPush");
    }

    private void OnClick_Auto()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingAutoLimitDecompo");
    }

    private void OnClick_Skip()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingSkip");
    }

    private void OnClick_Lock()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingAutoLock");
    }

    private void OnClick_SaveMode()
    {
        RsGUIManager.ReqDialog("Others/UIDialogWeightSavingModeSetting");
    }

    private void OnClick_Clear()
    {
        // The callback acts only when it receives 1. It then clears the cache, requests the top
        // screen and closes this dialog. Any other value leaves everything unchanged.
        UIDialogMsg.ShowDialog("キャッシュをクリアしますか？", "アプリ内に一時的に保存された\nデータを削除します\n(実行するとタイトル画面へ戻ります)", UIDialog.CommandType.YesNo, delegate(int x)
        {
            if (x == 1)
            {
                Caching.CleanCache();
                RsGUIManager.ReqScreen("UIScreenTop");
                OnClick_BackButton();
            }
        });
    }

    private void OnClick_DataTrans()
    {
        RsGUIManager.ReqDialog("Others/UIDialogDataTransPub");
    }

    private void OnClick_Timeline()
    {
        RsGUIManager.ReqDialog("Others/UIDialogTimelineSetting");
    }

    private void OnClick_FriendRequest()
    {
        RsGUIManager.ReqDialog("Others/UIDialogSettingFriendRequest");
    }
}
