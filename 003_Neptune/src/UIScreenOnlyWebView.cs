/*
 * Shows a web-view dialog as soon as the screen appears. Its URL and header come from master data
 * when set, otherwise a fixed help page and title are used. Closing the dialog returns to My Page
 * unless the dialog reports an action event.
 */
using System.Collections;

public class UIScreenOnlyWebView : UIScreen
{
    protected override IEnumerator Init()
    {
        yield break;
    }
    protected override void OnShown()
    {
        base.OnShown();
        string url = $"help/HelpView/?helpId=5&isWebViewLaunch=1";
        if (masterDataManager.Instance.webviewUrl != null) {
            url = masterDataManager.Instance.webviewUrl;
        }
        string header = $"ヘルプ";
        if (masterDataManager.Instance.webviewHeader != null) {
            header = masterDataManager.Instance.webviewHeader;
        }
		UIDialogWebView.ShowDialog(header, url, UIDialog.CommandType.OK,
			(x) =>
			{
                if(UIDialogWebView.IsOnActionEvent == false){
						UISupporter.ReqScreenMyPage();
                }
			},
			UIDialogWebView.ePartsType.BGBLUEBTNCLOSE,
			true, false);
    }
}
