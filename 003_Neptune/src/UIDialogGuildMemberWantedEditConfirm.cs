/*
 * Asks the user to confirm recruit settings that turn on welcome-rookie or auto-accept. Init waits
 * until the opener assigns RequestParam, then shows the two toggles from it. Saving sends
 * RequestParam with a team-info request. After a hidden team-info refresh it closes itself, runs
 * Callback once and shows the done message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogGuildMemberWantedEditConfirm : UIDialog {
	[SerializeField] UICanvasWidgetBase canvas;

	[SerializeField] UICompositeToggle Toggle_WelcomeBeginner;
	[SerializeField] UICompositeToggle Toggle_AutoJoin;

	public APIRequestRecruitRegister RequestParam;
	public System.Action Callback;

	protected override IEnumerator Init ()
	{
		// RequestParam is assigned by the opener after ReqDialog returns, so Init polls each
		// frame.
		while (RequestParam == null)
		{
			yield return null;
		}

		if (Toggle_WelcomeBeginner != null) {
			if (RequestParam.searchField_4 == 1) {
				Toggle_WelcomeBeginner.booleanValue = true;
			} else {
				Toggle_WelcomeBeginner.booleanValue = false;
			}
		}

		if (Toggle_AutoJoin != null) {
			if (RequestParam.autoAcceptFlg == 1) {
				Toggle_AutoJoin.booleanValue = true;
			} else {
				Toggle_AutoJoin.booleanValue = false;
			}
		}

		canvas.CanvasIn();
	}


	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, StartInitAnim());
	}

	IEnumerator StartInitAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
	}

	public override void OnClick_BackButton()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut());
	}

	IEnumerator FadeOut()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false));

		base.OnClick_BackButton();
	}

	void OnClick_SaveAndOpen()
	{
		List<APIRequestBase> list = new List<APIRequestBase>();
		list.Add(RequestParam);
		list.Add(new APIRequestTeamInfo());
		APIAgent.Instance.
		Access<APIResponseRecruitRegister>(
			list,
			res =>
			{
				// A non-null errorListKey means the save failed: team info is not refreshed and both
				// dialogs stay open.
				if (res.errorListKey != null)
				{
					return;
				}
				APIRequestTeamInfo req2 = new APIRequestTeamInfo();
				APIAgent.Instance.AccessHidden<uTeamInfo>(
					req2,
					res2 =>
					{
						//募集状態を保存しました
						OnClick_BackButton();
						// Cleared after one call so a later success cannot run the editor's back
						// action twice.
						if (Callback != null)
						{
							Callback();
							Callback = null;
						}
						var title = "";
						var message = "メンバー募集設定が完了しました";
						var commandType = UIDialog.CommandType.OK;
						UIDialogMsg.ShowDialog(
							title,
							message,
							commandType,
							delegate(int x_clicked)
							{
							}
						);
					},
					e2 =>
					{
					});
			},
			e =>
			{

			});
	}
}
