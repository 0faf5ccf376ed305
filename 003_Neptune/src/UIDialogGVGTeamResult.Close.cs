using System.Collections;

/// <summary>
/// Closing the result.
/// </summary>
public partial class UIDialogGVGTeamResult
{
	/// <summary>
	/// Fades the canvas out, closes the dialog and then tells the caller (Callback), so the next
	/// animation starts once this one is gone.
	/// </summary>
	private IEnumerator co_FadeToOtherAnim()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		RsUtil.Call(Callback);
	}
}
