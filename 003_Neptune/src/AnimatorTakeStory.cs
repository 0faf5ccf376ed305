/*
 * Plays a story cutscene: it loads an additive scene chosen from story data, waits for the load,
 * then starts a timeline take with time scale held at zero for one frame. Update polls the loading
 * and pending-start flags, and each frame shows or hides the skip button according to CanSkip. A
 * skip click opens a confirmation dialog. Confirming either fires the base animator event or jumps
 * to a stored track frame. SendMessage entry points arm or disarm skipping and resume preset
 * tracks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AnimatorTakeStory : AnimatorTakeSceneBase
{
	[SerializeField]
	public bool _IsSceneDebug;

	private int _DBGSceneId;

	[SerializeField]
	public string _DBGSceneName = string.Empty;

	private string m_skipTarckName;

	private int m_skipFrame;

	private bool m_isSkipOn;

	private AnimatorTakeStory.SkipCallback m_skipCallbackMethod;

	private float m_notOutskipWindowTime;

	private SkipController m_skipController;

	private EventDelegate m_skipClickEvent;

	private bool m_isSimpleTap;

	/// <summary>
	/// Five track slots, indexed by the select argument of PlayResumesScene. SetYesNoNextTrack
	/// fills slots 0 and 1, and SetNextTrack fills slots 0 to 2. An unfilled slot yields a null
	/// name and frame 0, and a select outside 0 to 4 throws.
	/// </summary>
	private string[] m_tarckPlayName = new string[5];

	private int[] m_tarckPlayFrame = new int[5];

	public void PlayStoryResult()
	{
		base._AnimatorEvent();
	}

	public void SetYesNoNextTrack(string trackNameYes, int frameYes, string trackNameNo, int frameNo)
	{
		this.m_tarckPlayName[0] = trackNameYes;
		this.m_tarckPlayFrame[0] = frameYes;
		this.m_tarckPlayName[1] = trackNameNo;
		this.m_tarckPlayFrame[1] = frameNo;
	}

	public void SetNextTrack(string trackName1, int frame1, string trackName2, int frame2, string trackName3, int frame3)
	{
		this.m_tarckPlayName[0] = trackName1;
		this.m_tarckPlayFrame[0] = frame1;
		this.m_tarckPlayName[1] = trackName2;
		this.m_tarckPlayFrame[1] = frame2;
		this.m_tarckPlayName[2] = trackName3;
		this.m_tarckPlayFrame[2] = frame3;
	}

	/// <summary>
	/// Expects "name_frame", so "END_120" arms a skip to frame 120 of track "END". The string is
	/// split at every underscore, so parts[1] must be the frame: "A_B_120" makes int.Parse("B")
	/// throw, and a string with no underscore throws on parts[1].
	/// </summary>
	public void SkipOnForSendMessage(string param)
	{
		string[] parts = param.Split(new char[]
		{
			'_'
		});
		this.SkipOn(parts[0], int.Parse(parts[1]));
	}

	public void SkipOffForSendMessage()
	{
		this.SkipOff();
	}

	public void PlayResumesSceneForSendMessage(int select)
	{
		this.PlayResumesScene(select);
	}

	/// <summary>
	/// Looks up the skip controller by object name. The delegate is kept so OnDisable can remove
	/// the same instance.
	/// </summary>
	private void OnEnable()
	{
		GameObject skipObject = GameObject.Find("SkipController");
		this.m_skipController = null;
		if (skipObject != null)
		{
			this.m_skipController = skipObject.GetComponent<SkipController>();
			this.m_skipClickEvent = new EventDelegate(this, "OnSkipClick");
			this.m_skipController.SetClickEvent(this.m_skipClickEvent);
		}
		this.m_isSimpleTap = false;
		this.m_isSkipOn = false;
		this.m_notOutskipWindowTime = 0f;
	}

	private void OnDisable()
	{
		if (this.m_skipController != null)
		{
			this.m_skipController.RemoveClickEvent(this.m_skipClickEvent);
			this.m_skipController.SkipOff();
		}
		this.m_skipClickEvent = null;
		this.m_skipController = null;
	}

	/// <summary>
	/// Counts down the skip lockout. While loading, the lockout is pinned at 0.5, so skipping stays
	/// blocked until half a second after the load finishes.
	/// </summary>
	private void Update()
	{
		this.m_notOutskipWindowTime -= Time.deltaTime;
		if (this.m_notOutskipWindowTime < 0f)
		{
			this.m_notOutskipWindowTime = 0f;
		}
		if (this.m_isSceneLoading)
		{
			this.m_notOutskipWindowTime = 0.5f;
			if (base.isLoadedScene)
			{
				this.m_isSceneLoading = false;
				// The scene root stays inactive after loading until _StartScene activates it.
				base.GetAnimationSceneRoot();
				base.CheckUnnecessaryAMTween();
				base.SetAnimationSceneRootActive(false);
			}
		}
		// Handles a start that StartScene deferred because the scene was not yet loaded. It runs
		// after the load check, so a start can happen in the same frame the load completes.
		if (this.m_isSceneStart && base.isLoadedScene)
		{
			this.m_isSceneStart = false;
			this._StartScene();
		}
		// The button state is pushed every frame, so it follows dialog, lockout and skip-arm
		// changes without explicit calls.
		if (this.CanSkip())
		{
			if (this.m_skipController != null)
			{
				this.m_skipController.SkipOn(SkipController.SkipSizeType.Default);
			}
		}
		else if (this.m_skipController != null)
		{
			this.m_skipController.SkipOff();
		}
	}

	public override void InitializeStage(int option)
	{
		// Passes 0 whatever option is given.
		base.InitializeStage(0);
		this.m_isSkipOn = false;
	}

	public override void ExitStage()
	{
		base.ExitStage();
		SoundManager.SeAllStop(1.5f);
		base.UnloadScene();
		RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
		this.SetCameraFade(masterDataManager.AnimationStoryData.PlayEndFadeType);
		LogHelper.Log("[_ATB:r](ExitStage) " + this);
	}

	/// <summary>
	/// Unloads any previous scene before loading, then requests a start that runs immediately or
	/// waits for Update to see the load.
	/// </summary>
	public override void InitializeAnimation()
	{
		base.InitializeAnimation();
		base.isLoadedScene = false;
		this.m_isSceneStart = false;
		base.UnloadScene();
		this.LoadScene();
		this.StartScene();
	}

	public void LoadScene()
	{
		int sceneId = this.GetSceneId();
		string empty = string.Empty;
		StorySceneData storySceneData = masterDataManager.Instance.GetStorySceneData(sceneId);
		if (storySceneData != null)
		{
			empty = storySceneData.Filename;
		}
		// A non-empty debug name overrides the filename from story data when scene debug is on.
		if (this._IsSceneDebug && this._DBGSceneName != string.Empty)
		{
			empty = this._DBGSceneName;
		}
		LogHelper.Log("<color=yellow>sceneName : " + empty + "</color>");
		LogHelper.Log("[_ATB:g]abilityId : " + sceneId + " * " + empty);
		this.m_isSceneLoading = true;
		base.LoadLevelAdditiveAsync(empty);
	}

	public void StartScene()
	{
		if (base.isLoadedScene)
		{
			this.m_isSceneStart = false;
			this._StartScene();
		}
		else
		{
			this.m_isSceneStart = true;
		}
	}

	protected override void _StartScene()
	{
		base.InitializeData(true);
		base.SetAnimationSceneRootActive(true);
		this.m_isSkipOn = false;
		this.m_uIDialogMsg = null;
		// Saves the current time scale and freezes time while the take is positioned.
		// AnimatorTimelineResume restores it one frame later.
		this.m_keppTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		AnimatorTimeline.PlayFromFrame("START", masterDataManager.AnimationStoryData.StartFrame, false);
		this.SetCameraFade(masterDataManager.AnimationStoryData.PlayStartFadeType);
		if (masterDataManager.AnimationStoryData.isCameraDisable)
		{
			this.CameraEnabled(false);
		}
		RsUtil.StartCoroutineSafe(this, this.AnimatorTimelineResume());
	}

	private int GetSceneId()
	{
		int result = 1;
		result = masterDataManager.AnimationStoryData.SceneId;
		if (this._IsSceneDebug)
		{
			result = this._DBGSceneId;
		}
		return result;
	}

	public void PlayResumesScene()
	{
		this.PlayResumesScene(0);
	}

	public void PlayResumesScene(int select)
	{
		this.m_keppTimeScale = Time.timeScale;
		Time.timeScale = 0f;
		AnimatorTimeline.PlayFromFrame(this.m_tarckPlayName[select], this.m_tarckPlayFrame[select], false);
		RsUtil.StartCoroutineSafe(this, this.AnimatorTimelineResume());
	}

	/// <summary>
	/// Yields exactly one frame before restoring the saved time scale, which gives PlayFromFrame a
	/// frame to take effect under a frozen clock.
	/// </summary>
	private IEnumerator AnimatorTimelineResume()
	{
		int i = 0;
		while (i < 1)
		{
			yield return null;
			i++;
		}
		Time.timeScale = this.m_keppTimeScale;
		yield break;
	}

	private void SetCameraFade(AnimationStory.FadeType fadeType)
	{
		// Gradual types pass 2f and immediate types pass 0f. Any other value leaves the camera
		// unchanged.
		switch (fadeType)
		{
		case AnimationStory.FadeType.BlackFadeOut:
			base.CameraFadeBlackOut(2f);
			break;
		case AnimationStory.FadeType.BlackFadeIn:
			base.CameraFadeBlackIn(2f, null);
			break;
		case AnimationStory.FadeType.ImmediateBlackFadeOut:
			base.CameraFadeBlackOut(0f);
			break;
		case AnimationStory.FadeType.ImmediateBlackFadeIn:
			base.CameraFadeBlackIn(0f, null);
			break;
		case AnimationStory.FadeType.WhiteFadeOut:
			base.CameraFadeWhiteOut(2f);
			break;
		case AnimationStory.FadeType.WhiteFadeIn:
			base.CameraFadeWhiteIn(2f);
			break;
		case AnimationStory.FadeType.ImmediateWhiteFadeOut:
			base.CameraFadeWhiteOut(0f);
			break;
		case AnimationStory.FadeType.ImmediateWhiteFadeIn:
			base.CameraFadeWhiteIn(0f);
			break;
		}
	}

	/// <summary>
	/// Toggles up to three cameras found by name and silently skips any that do not exist.
	/// </summary>
	private void CameraEnabled(bool isEnabled)
	{
		GameObject cameraObject = GameObject.Find("CameraBACK");
		if (cameraObject != null)
		{
			Camera cameraComponent = cameraObject.GetComponent<Camera>();
			cameraComponent.enabled = isEnabled;
		}
		cameraObject = GameObject.Find("CameraMAIN");
		if (cameraObject != null)
		{
			Camera cameraComponent = cameraObject.GetComponent<Camera>();
			cameraComponent.enabled = isEnabled;
		}
		cameraObject = GameObject.Find("CameraFRONT");
		if (cameraObject != null)
		{
			Camera cameraComponent = cameraObject.GetComponent<Camera>();
			cameraComponent.enabled = isEnabled;
		}
	}

	/// <summary>
	/// m_isSimpleTap blocks a second dialog while one is open. It is cleared by the dialog's close
	/// callback.
	/// </summary>
	private void OnSkipClick()
	{
		if (this.m_isSimpleTap)
		{
			return;
		}
		if (!this.CanSkip())
		{
			return;
		}
		this.m_isSimpleTap = true;
		LogHelper.Log("[_ATB:g] OnSkipClick");
		UIDialogTutorialSkip uidialogTutorialSkip;
		Action<int> action = delegate(int x)
		{
			this.m_isSimpleTap = false;
		};
		uidialogTutorialSkip = RsGUIManager.ReqDialog<UIDialogTutorialSkip>("Tutorial/UIDialogTutorialSkip", true, action, null);
		uidialogTutorialSkip.BootAsMovieSkip(delegate
		{
			this.ExecuteSkip();
			LogHelper.Log("[_ATB:g] UIDialogMsg.ShowDialog End");
			// After a confirmed skip, a 0.25 lockout keeps the button hidden briefly.
			this.m_notOutskipWindowTime = 0.25f;
			this.m_uIDialogMsg = null;
		}, null);
	}

	/// <summary>
	/// With Always, or with a negative armed frame, talk is closed and the base animator event
	/// fires. Otherwise the code jumps only forward within the armed track.
	/// </summary>
	private void ExecuteSkip()
	{
		if (masterDataManager.AnimationStoryData.SkipType == AnimationStory.STSkipType.Non)
		{
			return;
		}
		if (masterDataManager.AnimationStoryData.SkipType == AnimationStory.STSkipType.Always)
		{
			RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
			base._AnimatorEvent();
			return;
		}
		if (this.m_skipFrame < 0)
		{
			RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
			base._AnimatorEvent();
			return;
		}
		// Converts timeline seconds to frames at 30 per second. For example, 2.5 s gives frame 75,
		// so an armed frame of 120 jumps ahead, while an armed frame of 60 does nothing.
		int frame = (int)(AnimatorTimeline.runningTime * 30f);
		if (AnimatorTimeline.nowPlayingTake == this.m_skipTarckName && this.m_skipFrame > frame)
		{
			// Pending tweens on every scene root are cancelled before the jump.
			foreach (GameObject target in this.m_animationSceneRoots)
			{
				AnimatorBase.CancelAMTweens(target);
			}
			RsSingleton<TalkManager>.Instance.CloseTalk(false, false);
			AnimatorTimeline.PlayFromFrame(this.m_skipTarckName, this.m_skipFrame, false);
			return;
		}
	}

	/// <summary>
	/// Skipping requires no open dialog, an expired lockout and a skip type other than Non, plus
	/// either Always or an armed skip.
	/// </summary>
	private bool CanSkip()
	{
		return !(this.m_uIDialogMsg != null) && this.m_notOutskipWindowTime <= 0f && masterDataManager.AnimationStoryData.SkipType != AnimationStory.STSkipType.Non && (masterDataManager.AnimationStoryData.SkipType == AnimationStory.STSkipType.Always || this.m_isSkipOn);
	}

	private void SkipOn(string trackName, int frame)
	{
		this.m_isSkipOn = true;
		this.m_skipTarckName = trackName;
		this.m_skipFrame = frame;
	}

	private void SkipOff()
	{
		this.m_isSkipOn = false;
		// Disarming also removes any dialog still held in m_uIDialogMsg.
		if (this.m_uIDialogMsg != null)
		{
			RsGUIManager.RemoveDialog(this.m_uIDialogMsg, true, false);
			this.m_uIDialogMsg = null;
		}
	}

	private delegate void SkipCallback();
}
