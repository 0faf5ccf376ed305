/*
 * Plays the JOB_CHANGE animator take as a screen. StartAnim sets up and preloads the stage, waits
 * a frame at a time until preloading ends, then runs the take with NextScreen as its callback.
 * NextScreen then fades to black and returns to the previous screen.
 */
using System.Collections;

public class UIScreenJobChangeAnimation : UIScreen
{
	protected override IEnumerator Init()
	{
		yield break;
	}

	public void StartAnim()
	{
		RsUtil.StartCoroutineSafe(this, co_PreLoad());
	}

	private IEnumerator co_PreLoad()
	{
		AnimatorManager.InitializeStage(AnimatorManager.TAKE_NAME.JOB_CHANGE);
		AnimatorManager.PreLoadInit(AnimatorManager.TAKE_NAME.JOB_CHANGE);
		while (AnimatorManager.IsPreLoading(AnimatorManager.TAKE_NAME.JOB_CHANGE))
		{
			yield return null;
		}
		AnimatorManager.ExecuteTake(AnimatorManager.TAKE_NAME.JOB_CHANGE, NextScreen);
	}

	private void NextScreen()
	{
		LogHelper.Log(">>>>> テイク終了");
		RsGUIManager.CameraFadeBlackOut(0.8f, delegate
		{
			// The stage is exited and the screen popped inside the fade-out callback, so both
			// happen while the view is black.
			AnimatorManager.ExitStage(AnimatorManager.TAKE_NAME.JOB_CHANGE);
			RsGUIManager.BackScreen(false);
			RsGUIManager.CameraFadeBlackInWaitFrame(0.5f, 15, delegate
			{
			});
		});
	}
}
