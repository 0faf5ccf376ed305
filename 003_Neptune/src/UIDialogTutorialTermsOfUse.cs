/*
 * Shows the tutorial terms-of-use dialog. Init shows the canvas and records the terms step through
 * TutorialManager. OK and CallbackAgreement both run the stored callback and then close the
 * dialog. Viewing the full agreement opens a web view dialog with the agreement layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UIDialogTutorialTermsOfUse : UIDialog
{
	private System.Action m_OkCallback;
	[SerializeField]
	private UICanvasWidgetBase canvas = null;

	protected override IEnumerator Init ()
	{
		this.canvas.CanvasIn();
		// The step is recorded as soon as the dialog initializes, before the player presses OK.
		TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.KIYAKU);
		yield break;
	}

	protected override void OnShown ()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, this.canvas.FadeIn(false));
	}

	/// <summary>
	/// ダイアログの起動呼び出し.
	/// </summary>
	public void Initialize(System.Action OkCallback)
	{
		m_OkCallback = OkCallback;;
	}

	/// <summary>
	/// OKボタンタップ処理.
	/// </summary>
	private void OnClick_Ok()
	{
		if (m_OkCallback != null)
		{
			// The callback runs before the dialog closes, and only if Initialize supplied one.
			m_OkCallback();
		}
		this.OnClick_BackButton();
	}

	private void CallbackAgreement()
	{
		if (m_OkCallback != null)
		{
			m_OkCallback();
		}
		this.OnClick_BackButton();
	}

	/// <summary>
	/// 規約長文タップ処理.
	/// </summary>
	private void OnClick_ViewAgreement()
	{
		//規約DLの処理
		string urlString = "simpleView/Index?page=AgreementViewOmega";
		// A null callback means the web view's result is not handled here.
		System.Action<int> callBack = null;

		UIDialogWebView dialog = UIDialogWebView.ShowDialog(
			"利用規約", urlString,
			CommandType.OK, callBack,
			UIDialogWebView.ePartsType.AGREEMENT, false, false);
	}
}
