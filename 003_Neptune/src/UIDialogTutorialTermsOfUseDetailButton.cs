/*
 * Controls the agree and disagree buttons on a web view page. Initialize stores the OK callback,
 * hides the back button and shows both agreement buttons. Both buttons close the UIDialogWebView
 * on the same GameObject, and only OK runs the callback first.
 */
using UnityEngine;

public class UIDialogTutorialTermsOfUseDetailButton : MonoBehaviour
{
	private System.Action m_OkCallback;

	[SerializeField]
	private GameObject back_button = null;
	[SerializeField]
	private GameObject not_agreebutton = null;
	[SerializeField]
	private GameObject agreebutton = null;

	/// <summary>
	/// ダイアログの起動呼び出し.
	/// </summary>
	public void Initialize(System.Action OkCallback)
	{
		m_OkCallback = OkCallback;;

		// Hiding back leaves agree or disagree as the only way off the page.
		this.back_button.SetActive(false);
		this.not_agreebutton.SetActive(true);
		this.agreebutton.SetActive(true);
	}



	/// <summary>
	/// OKボタンタップ処理.
	/// </summary>
	private void OnClick_Ok()
	{
		if (m_OkCallback != null)
		{
			m_OkCallback();
		}
		UIDialogWebView page = this.gameObject.GetComponent<UIDialogWebView>();
		// Unity's bool conversion is false when no UIDialogWebView is attached, and in that case
		// the page is not closed.
		if (page)
		{
			page.OnClick_BackButton();
		}
	}

	private void OnClick_Cancel()
	{
		UIDialogWebView page = this.gameObject.GetComponent<UIDialogWebView>();
		if (page)
		{
			page.OnClick_BackButton();
		}
	}
}
