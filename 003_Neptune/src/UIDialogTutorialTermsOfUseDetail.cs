/*
 * Shows a terms-detail dialog with fixed label text. OK runs the callback given to Initialize and
 * closes the dialog; cancel only closes it.
 */
using UnityEngine;
using System.Collections;

public class UIDialogTutorialTermsOfUseDetail : UIDialog
{
	private System.Action m_OkCallback;
	[SerializeField]
	private UILabel agreementLabel = null;

	protected override IEnumerator Init ()
	{
		agreementLabel.text = "テキストテキストテキストテキストテキストテキスト";
		yield break;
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
			// Runs before closing; a null callback just closes.
			m_OkCallback();
		}
		this.OnClick_BackButton();
	}

	private void OnClick_Cancel()
	{
		// Closes without running the stored callback.
		this.OnClick_BackButton();
	}
}
