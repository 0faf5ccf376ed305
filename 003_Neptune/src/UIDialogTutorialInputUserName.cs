/*
 * Runs the tutorial step where the player enters a user name and saves it to the server. Init
 * shows the canvas, resets the remaining-characters label, turns the save toggle off, binds the
 * input's submit and change handlers, and waits for the background texture to load. The change
 * handler forces the text to a single line, and the submit handler updates the save toggle and the
 * character count. Saving fades the canvas out and, if a name is present, sends the nickname
 * request. On success it sends a comment and recruit batch, then a user-status request, then
 * closes. Any failure re-enables the button and fades the canvas back in.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class UIDialogTutorialInputUserName : UIDialog
{
	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UIInput labelInputName = null;
	[SerializeField]
	private UILabel labelInputNameRest = null;
	[SerializeField]
	private UICompositeToggle toggleSaveButton = null;
	[SerializeField]
	private UITexture textureInputNameBg = null;
	[SerializeField]
	private UIButtonTween button = null;


	private int m_DeckNum;

	protected override IEnumerator Init ()
	{
		canvas.CanvasIn();

		if (labelInputNameRest != null)
		{
			// Starting text for the remaining-characters label, shown before any submit
			// recalculates it.
			labelInputNameRest.text = "残り10文字";
		}

		this.toggleSaveButton.booleanValue = false;

		// NGUI binds these handlers by method-name string, so renaming OnSubmit_Name or
		// OnChange_Name means updating these strings too.
		EventDelegate.Add( this.labelInputName.onSubmit, new EventDelegate( this, "OnSubmit_Name" ) );
		EventDelegate.Add( this.labelInputName.onChange, new EventDelegate( this, "OnChange_Name" ) );

		// Init does not finish until the background texture's asset bundle reports loaded; a
		// texture that never loads keeps the dialog in Init.
		while(!textureInputNameBg.IsAssetBundleLoaded)
		{
			yield return(null);
		}

		yield return null;
	}

	protected override void OnShown ()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	/// <summary>
	/// 名前入力で委譲された処理.
	/// </summary>
	private void OnSubmit_Name()
	{
		// The save toggle is on only for a non-null, non-empty name.
		if ((labelInputName.text != null) && (labelInputName.text != string.Empty))
		{
			this.toggleSaveButton.booleanValue = true;
		}
		else
		{
			this.toggleSaveButton.booleanValue = false;
		}

		if (labelInputName.text != null)
		{
			// Strips carriage returns and line feeds so a submitted name stays on one line, e.g.
			// "Ann\r\n" becomes "Ann".
			labelInputName.text = labelInputName.text.Replace("\r", string.Empty).Replace("\n", string.Empty);
		}

		if (labelInputNameRest != null)
		{
			// Remaining count is characterLimit minus the length of the displayed label text; with
			// a limit of 10 and "Alice" shown, the label reads 5.
			labelInputNameRest.text = "残り" + (labelInputName.characterLimit - labelInputName.label.text.Length) + "文字";
		}
	}


	/// <summary>
	/// UIInputにて入力が行われる度に呼ばれる.
	/// ここで文字制限およびスマホ標準キーボードからの入力の制限を行う.
	/// UIInput.text の代わりに UIInput.value を利用すること.
	/// </summary>
	private void OnChange_Name() {
		string input = this.labelInputName.value;

		// Runs on every edit, so each keystroke is passed through the single-line correction
		// before being written back.
		input = InputMessageController.CorrectUserInputSingleLine(input);

		this.labelInputName.value = input;
	}

	/// <summary>
	/// 保存ボタンが押されました.
	/// </summary>
	private new void OnClick_ApplyButton ()
	{
		// The button is disabled so it cannot be tapped again during the fade and request; the
		// empty-name branch and cbErrorForNickNameEdit turn it back on.
		UISupporter.SetEnableButtonTween(this.button, false);

		RsUtil.StartCoroutineSafe(this, this.FadeOut());

	}

	private IEnumerator FadeOut ()
	{
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));

		// With an empty name the button is turned back on and the canvas fades in again.
		if ((labelInputName.text != null) && (labelInputName.text != string.Empty))
		{
			this.AccessChangeUserName();
		}
		else
		{
			UISupporter.SetEnableButtonTween(this.button, true);
			RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
		}
	}

	public void AccessChangeUserName()
	{
		LogHelper.Log("ChangeUserName");
		// The indicator is forced on and the loading dialog is suppressed for the whole request
		// chain; both the final success callback and cbErrorForNickNameEdit undo these two
		// settings.
		APIAgent.Instance.ForceShowConnectingIndicator(0,0);	
		APIAgent.Instance.ShowLoadingDialog = false;
		APIRequestTutorialNicknameEdit request = new APIRequestTutorialNicknameEdit();
		request.nickname = labelInputName.text;
		APIAgent.Instance.Access<APIResponseBase>(
			request,
			(res) => { // Success.
				// A response that carries an errorListKey is treated the same as a failed request.
				if(res.errorListKey == null)
				{
					cbSuccessForNickNameEdit();
				}
				else
				{
					cbErrorForNickNameEdit();
				}
			},
			(e) => { // Error.
				this.cbErrorForNickNameEdit();
			});
	}

	/// <summary>
	/// API処理正常終了時.
	/// </summary>
	private void cbSuccessForNickNameEdit ()
	{
		// Both follow-up requests go out in one Access call, and each text is the entered name
		// followed by a fixed suffix.
		List<APIRequestBase> examples = new List<APIRequestBase>();

		APIRequestUserCommentEdit request = new APIRequestUserCommentEdit();
		request.description = labelInputName.text + "です。よろしくお願いします！";
		examples.Add(request);

		APIRequestTeamUserRecruitRegister request2 = new APIRequestTeamUserRecruitRegister();
		request2.recruitComment = labelInputName.text + "です。ギルドへのお誘いお待ちしています！";
		// All three recruit search fields are sent as 0.
		request2.searchField_1 = 0;
		request2.searchField_2 = 0;
		request2.searchField_3 = 0;
		examples.Add(request2);

		APIAgent.Instance.Access<APIResponseUserCommentEdit>(
			examples,
			(res2) => { // success
				if(res2.errorListKey == null)
				{
					// The user status is fetched only after the batch succeeds, and the dialog
					// closes only when that fetch returns.
					APIRequestUserStatus request3 = new APIRequestUserStatus();
					// An error here restores the dialog the same way as a failed save.
					APIAgent.Instance.Access<uUserStatus>(request3, (res3) => {
						APIAgent.Instance.ShowLoadingDialog = true;
						APIAgent.Instance.ForceHideConnectingIndicator();
						this.OnClick_BackButton();
					}, (e3) => { // Error.
						this.cbErrorForNickNameEdit();
					}, null, false, false, false, false, -1, -1, 0f);
				}
				else
				{
					cbErrorForNickNameEdit();
				}
			},
			(e) => { // Error.
				this.cbErrorForNickNameEdit();
			});
	}

	/// <summary>
	/// エラー時.
	/// </summary>
	private void cbErrorForNickNameEdit ()
	{
		// Undoes the state set before the request so the player can edit the name and try again.
		UISupporter.SetEnableButtonTween(this.button, true);
		APIAgent.Instance.ShowLoadingDialog = true;
		APIAgent.Instance.ForceHideConnectingIndicator();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}
}
