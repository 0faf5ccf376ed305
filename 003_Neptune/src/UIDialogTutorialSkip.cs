/*
 * Offers continue-or-restart and skip choices during the tutorial. Each Boot method sets the
 * toggle to its layout and stores the callbacks that layout uses. Every button starts a fade-out
 * that closes the dialog through the base class. The start, continue and skip buttons run their
 * callback after that close, then clear it, so it fires at most once. Cancel starts the same fade
 * but runs its callback immediately.
 */
using UnityEngine;
using System.Collections;

public class UIDialogTutorialSkip : UIDialog
{
	// 種別.
	private enum TYPE
	{
		CONTINUE,	// 続きから.
		MOVIE_SKIP,	// ムービースキップ.
		SCENE_SKIP,	// シーンスキップ.
	}

	[SerializeField]
	private UICanvasWidgetBase canvas;
	[SerializeField]
	private UICompositeToggle typeToggle;

	// コールバック.
	private System.Action onFirst = null;
	/// <summary>
	/// Set only by BootAsConitnue.
	/// </summary>
	private System.Action onCoutinue = null;

	/// <summary>
	/// Shared by the movie-skip and scene-skip layouts; whichever Boot ran last sets it.
	/// </summary>
	private System.Action onCallback = null;

	private System.Action cancelCallback = null;

	protected override IEnumerator Init()
	{
		this.canvas.CanvasIn();

		// A very large panel depth draws this dialog above panels with lower depths.
		this.gameObject.GetComponent<UIPanel>().depth = 99999;

		yield break;
	}

	protected override void OnShown()
	{
		base.OnShown();
		RsUtil.StartCoroutineSafe(this, canvas.FadeIn(false));
	}

	//-------------------------------------------------
	// 起動.

	public void BootAsConitnue( System.Action onFirst, System.Action onCoutinue, System.Action cancelCallback = null )
	{
		this.typeToggle.indexValue = (int)TYPE.CONTINUE;
		this.onFirst = onFirst;
		this.onCoutinue = onCoutinue;
		this.cancelCallback = cancelCallback;
	}

	public void BootAsMovieSkip( System.Action onCallback, System.Action cancelCallback = null )
	{
		this.typeToggle.indexValue = (int)TYPE.MOVIE_SKIP;
		this.onCallback = onCallback;
		this.cancelCallback = cancelCallback;
	}

	public void BootAsSceneSkip( System.Action onCallback, System.Action cancelCallback = null )
	{
		this.typeToggle.indexValue = (int)TYPE.SCENE_SKIP;
		this.onCallback = onCallback;
		this.cancelCallback = cancelCallback;
	}

	//-------------------------------------------------
	// ボタンコールバック.

	/// <summary>
	/// はじめからボタンが押されました.
	/// </summary>
	private void OnClick_StartFirst ()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut(() => 
		                                 {
			if (this.onFirst != null)
			{
				this.onFirst();
				// Cleared after running, so a repeated tap cannot invoke it again.
				this.onFirst = null;
			}
		} ));
	}

	/// <summary>
	/// 続きからボタンが押されました.
	/// </summary>
	private void OnClick_StartContinue ()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut(() => 
		                                 {
			if (this.onCoutinue != null)
			{
				this.onCoutinue();
				this.onCoutinue = null;
			}
		} ));
	}

	/// <summary>
	/// スキップボタンが押されました.
	/// </summary>
	private void OnClick_Skip()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut(() => 
		                                 {
			// Stops this sound effect before the skip callback runs.
			SoundManager.SeStop("Sounds/se_story_korin_jump", 0f);
			if (this.onCallback != null)
			{
				this.onCallback();
				this.onCallback = null;
			}
		} ));
	}

	/// <summary>
	/// とじるボタンが押されました.
	/// </summary>
	private void OnClick_Cancel()
	{
		RsUtil.StartCoroutineSafe(this, this.FadeOut(null));

		// Unlike the other buttons, the cancel callback runs right away, before the fade-out
		// finishes and before the dialog closes.
		if(this.cancelCallback != null)
		{
			this.cancelCallback();
			this.cancelCallback = null;
		}
	}

	/// <summary>
	/// ダイアログ閉じる演出.
	/// </summary>
	private IEnumerator FadeOut(System.Action callback)
	{
		// Waits for the canvas fade, then closes the dialog, and only then runs the callback.
		yield return RsUtil.StartCoroutineSafe(this, this.canvas.FadeOut(false, false));
		base.OnClick_BackButton();
		if(callback != null)
		{
			callback();
		}
	}
}
