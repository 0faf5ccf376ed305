/*
 * A guild battle tutorial prompt. Opening it saves the GUILD_BATTLE step and keeps auto-play on
 * until the fade-in ends. Yes and No both save GUILD_BATTLE_CHANNEL after a fade-out: No closes
 * the dialog, while Yes stops the BGM and streams a movie with this dialog as the NpMovie
 * listener. A finished or failed movie hides the loading dialog, starts the BGM again and closes
 * the dialog.
 */
using System;
using System.Collections;
using Neptune.Movie;
using UnityEngine;

public class UIDialogMsgGuildBattleChannel : UIDialog, NpMovie.INpMovieListener
{
	[SerializeField]
	private UICanvasWidgetBase canvas;

	protected override IEnumerator Init()
	{
		TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE);
		canvas.CanvasIn();
		// Paired with FinishAutoPlay in Play once the fade-in completes.
		RsSingleton<UISupporter>.Instance.StartAutoPlay();
		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, Play());
	}

	private IEnumerator Play()
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeIn());
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
	}

	private void OnClick_Yes()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut(delegate
		{
			TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_CHANNEL);
			SoundManager.BgmStop(1.5f);
			// Auto-play stays on while the movie plays, and OnMovieFinish turns it off.
			RsSingleton<UISupporter>.Instance.StartAutoPlay();
			playMovie();
		}));
	}

	private void OnClick_No()
	{
		RsUtil.StartCoroutineSafe(this, FadeOut(delegate
		{
			TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.GUILD_BATTLE_CHANNEL);
			base.OnClick_BackButton();
		}));
	}

	private IEnumerator FadeOut(Action callback)
	{
		yield return RsUtil.StartCoroutineSafe(this, canvas.FadeOut());
		callback();
	}

	public void OnMovieFinish()
	{
		UIDialogLoadingConnect.SetForceHide();
		// Loading display is blocked again after the movie, reversing the unblock made in
		// playMovie.
		UIDialogLoadingConnect.SetIgnoreShow(isIgnoreShow: true);
		LogHelper.Log("OnMovieFinish");
		RsSingleton<UISupporter>.Instance.FinishAutoPlay();
		PlayBgm();
		base.OnClick_BackButton();
	}

	public void OnMovieErr(string errCode)
	{
		LogHelper.Log("OnMovieErr errCode = " + errCode);
		// On any error the dialog goes on as a finished movie does.
		OnMovieFinish();
	}

	private void playMovie()
	{
		// The block on the loading dialog is lifted so it can appear while the stream starts.
		UIDialogLoadingConnect.SetIgnoreShow(isIgnoreShow: false);
		UIDialogLoadingConnect.ShowDialog();
		// The tutorial hold is taken around the stream start and released right after
		// PlayStreaming is called.
		RsSingleton<TutorialManager>.Instance.Hold(sw: true, delegate
		{
			string movieUrl = RsAssetBundleController.RemoteUrl + "guildbattle.mp4";
			NpMovie.ControllerEnabled = true;
			NpMovie.PlayStreaming(movieUrl, base.gameObject, this);
			RsSingleton<TutorialManager>.Instance.Hold(sw: false);
		});
	}

	private void PlayBgm()
	{
		string fileName = "Sounds/omega_bgm_27";
		SoundManager.BgmPlay(fileName, true, 1f, 3f);
	}
}
