/*
 * Shows a two-step reveal. After the base fade-in, it plays controller1's sequence, waits that
 * controller's callback time, then enables the OK button and polls until OnClick_Ok sets isOk. It
 * then repeats the same steps with controller2. CanvasIn starts with the button disabled, and each
 * click disables it again, so one click advances one step.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// ログインボーナス２日間スペシャル
/// </summary>
public class UICanvasLoginBonus2Days : UICanvasWidgetBase
{
    // アニメ操作
	[SerializeField]
	private UIButtonTween buttonClick;
    [SerializeField]
    private AnimationTransformController controller1;
    [SerializeField]
    private AnimationTransformController controller2;

    /// <summary>
    /// Cleared before each wait, so a click from the previous step cannot end the next wait.
    /// </summary>
    private bool isOk = false;

	// --------------------------------------------
	// public method
	// --------------------------------------------

	/// <summary>キャンバスオープン（モード切り替え チェックがあれば表示）</summary>
	public override void CanvasIn()
	{
		base.CanvasIn();

		//アニメ操作初期化
		UISupporter.SetEnableButtonTween(buttonClick, false);
	}

	/// <summary>ふわっと表示（モード切り替え チェックがあれば表示）</summary>
	public override IEnumerator FadeIn(bool toRight = false)
	{
		yield return RsUtil.StartCoroutineSafe(this, base.FadeIn(toRight));

        // The first wait uses controller1's callback time; controller2 is played
        // after the first OK.
        controller1.AnimationSequence();
        yield return new WaitForSeconds(controller1.CallBackTime);
        isOk = false;

        UISupporter.SetEnableButtonTween(buttonClick, true);
        // Polls once per frame; FadeIn finishes only after the second OK.
        while (!isOk)
        {
            yield return null;
        }

        controller2.AnimationSequence();

        yield return new WaitForSeconds(controller2.CallBackTime);
        isOk = false;

        UISupporter.SetEnableButtonTween(buttonClick, true);
        while (!isOk)
        {
            yield return null;
        }
    }

    // --------------------------------------------
    // Callback from UnityComponents
    // --------------------------------------------

    /// <summary>
    /// クリック：OK
    /// </summary>
    private void OnClick_Ok()
    {
        isOk = true;
        UISupporter.SetEnableButtonTween(buttonClick, false);
    }
}
