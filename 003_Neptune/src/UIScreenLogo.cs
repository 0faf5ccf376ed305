/*
 * Drives the boot flow as a step machine. OnShow starts it at LOGO_FADEOUT, which loads save data,
 * applies local settings and fades through the logo. SETUP then runs SetUpManager with progress
 * shown on a bar. In the tutorial, DOWNLOAD follows: large background downloads run under a mole
 * mini game, smaller ones show a plain progress view. After that, TOP shows the title, where
 * OnClick_Next handles terms or tutorial-skip choices before OPMOVIE starts the tutorial movie.
 * END requests the tutorial or top screen and destroys this one. Outside the tutorial, setup jumps
 * straight to END.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIScreenLogo : UIScreen
{
	/// <summary>
	/// Order matters. NextStep adds 1 to the value, so the sequence runs NONE, LOGO_FADEOUT, SETUP,
	/// DOWNLOAD, TOP, OPMOVIE, END. Other methods jump directly to DOWNLOAD, TOP, OPMOVIE or END.
	/// </summary>
	private enum STEP
	{
		NONE,
		LOGO_FADEOUT,
		SETUP,
		DOWNLOAD,
		TOP,
		OPMOVIE,
		END
	}

	[SerializeField]
	private UICompositeToggle sceneToggle;

	[SerializeField]
	private UIProgressBar progressBar;

	[SerializeField]
	private UIProgressBar progressBar2;

	[SerializeField]
	private UIProgressBar progressBar3;

	[SerializeField]
	private UILabel percentLabel;

	[SerializeField]
	private UILabel percentLabel2;

	[SerializeField]
	private UILabel percentLabel3;

	[SerializeField]
	private UILabel m_LabelVersion;

	[SerializeField]
	private UnityEngine.GameObject m_DataTransfer;

	[SerializeField]
	private UnityEngine.GameObject particleParent;

	[SerializeField]
	private NGUIForSpine m_Spine;

	private STEP step;

	private bool m_IsSkip;

	private bool m_IsNext;

	/// <summary>
	/// Set when the mini game is started for a large download. Until gameDialog is assigned after
	/// the fade, it keeps DownloadFin from advancing the step itself, because the dialog's callback
	/// moves to TOP instead.
	/// </summary>
	private bool m_IsStartDownload;

	/// <summary>
	/// Mini-game dialog. While set, download progress and completion go to it instead of the bar.
	/// </summary>
	private UIDialogAssetGameMole gameDialog;

	protected override void OnAwake()
	{
		base.OnAwake();
		sceneToggle.indexValue = 0;
		RsSingleton<SetUpManager>.Instance.SetBack(isBack: true);
	}

	protected override IEnumerator Init()
	{
		RsGUIManager.PoolPrefabUI<UIPartsCommonBack>("UIPartsCommonBack");
		RsGUIManager.PoolPrefabDialog<UIDialogEquipMyPage>("UIDialogEquipMyPage");
		RsGUIManager.PoolPrefabUI<UIPartsCardEffect>("UIPartsCardEffect");
		RsGUIManager.PoolPrefabUI<UIPartsPocoSystem>("UIPartsPocoSystem");
		RsGUIManager.PoolPrefabUI<UIPartsDeckRemove>("UIPartsDeckRemove");
		RsGUIManager.PoolPrefabUI<UIPartsTalkWindow>("Talk/UIPartsTalkWindow");
		RsGUIManager.PoolPrefabUI<UIPartsTalkSelectWindow>("Talk/UIPartsTalkSelectWindow");
		RsGUIManager.PoolPrefabUI<UIPartsTutorialSelectionBtn>("UIPartsTutorialSelectionBtn");
		if (progressBar3 != null)
		{
			progressBar3.value = 0f;
		}
		m_IsSkip = false;
		m_IsNext = false;
		m_IsStartDownload = false;
		sceneToggle.indexValue = 0;
		yield break;
	}

	private IEnumerator InitTop()
	{
		if (UIScreen.IsTutorial())
		{
			RsSingleton<TutorialManager>.Instance.isDownLoadStart = true;
		}
		// Fades out only if the screen is not already black, then waits for the fade callback.
		if (!RsGUIManager.IsCameraFadeBlackOut())
		{
			bool isOut = false;
			RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.FAST, delegate
			{
				isOut = true;
			});
			while (!isOut)
			{
				yield return null;
			}
		}
		masterDataManager.Instance.IsBootTitle = true;
		sceneToggle.indexValue = 2;
		// Without terms acceptance, the FIRST_TOP tutorial step is saved through the API.
		if (!RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse)
		{
			TutorialManager.SaveStepByAPI(TutorialManager.STEP_ID.FIRST_TOP);
		}
		particleParent.SetActive(value: false);
		m_LabelVersion.text = "Ver " + Neptune.Common.NpDeviceInfo.GetAppVersion();
		if (!SoundManager.IsBgmPlay())
		{
			SoundManager.BgmPlay(SoundManager.BGM_ID._BGM021, 0.75f, 0f);
		}
		else
		{
			SoundManager.BgmCrossFade(SoundManager.BGM_ID._BGM021, 1f, isForce: true);
		}
		// One frame passes while the screen is black before the frame rate is set to 30, the
		// particles are re-enabled and the fade-in starts.
		yield return null;
		UnityEngine.Application.targetFrameRate = 30;
		particleParent.SetActive(value: true);
		UIDialogLoadingConnect.HideDialog(false);
		bool isIn = false;
		RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			isIn = true;
		});
		while (!isIn)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Destroys the Spine component, not its GameObject, and clears the field so a second call does
	/// nothing.
	/// </summary>
	private void CloseTop()
	{
		if (m_Spine != null)
		{
			UnityEngine.Object.Destroy(m_Spine);
			m_Spine = null;
		}
	}

	/// <summary>
	/// Each show restarts from NONE, so this NextStep always runs LOGO_FADEOUT.
	/// </summary>
	protected override void OnShow()
	{
		base.OnShow();
		step = STEP.NONE;
		NextStep();
	}

	private void OnDestroy()
	{
		CloseTop();
	}

	private void Step()
	{
		Debug.LogWarning("UIScreenLogo.Step step=" + step);
		switch (step)
		{
		case STEP.NONE:
			break;
		case STEP.LOGO_FADEOUT:
			RsUtil.StartCoroutineSafe(this, LogoFadeOut());
			break;
		case STEP.SETUP:
			// SetUpManager reports progress through UpdatePercent and calls SetUpFin when done.
			RsSingleton<SetUpManager>.Instance.StartSetUp(UpdatePercent, SetUpFin);
			break;
		case STEP.DOWNLOAD:
			StartDownload();
			break;
		case STEP.TOP:
			RsUtil.StartCoroutineSafe(this, InitTop());
			break;
		case STEP.OPMOVIE:
			RsSingleton<SetUpManager>.Instance.SetBack(isBack: false);
			sceneToggle.indexValue = 3;
			// The tutorial is handed StepEnd as its movie-finish callback, so END follows the
			// movie.
			RsSingleton<TutorialManager>.Instance.LogoMovieFinishCallback = StepEnd;
			RsSingleton<TutorialManager>.Instance.StartTutorial(base.transform);
			break;
		case STEP.END:
		{
			sceneToggle.indexValue = 0;
			RsSingleton<SetUpManager>.Instance.SetBack(isBack: false);
			if (UIScreen.IsTutorial())
			{
				RsSingleton<TutorialManager>.Instance.isDownLoadStart = true;
				RsGUIManager.ReqScreen("UIScreenTutorial");
				UISupporter.IsTutorialEntry = true;
			}
			else
			{
				// Outside the tutorial, any scene object named "Tutorial" is destroyed and terms
				// acceptance is stored before UIScreenTop is requested.
				UnityEngine.GameObject tutorialObject = UnityEngine.GameObject.Find("Tutorial");
				if ((bool)tutorialObject)
				{
					UnityEngine.Object.Destroy(tutorialObject);
				}
				if (!RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse)
				{
					RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse = true;
					RsSingleton<SaveDataManager>.Instance.Save();
				}
				RsGUIManager.ReqScreen("UIScreenTop");
			}
			ReqDestroy();
			break;
		}
		}
	}

	/// <summary>
	/// Save data must be loaded before SetUpLocalData reads the sound config and the last card IDs.
	/// </summary>
	private IEnumerator LogoFadeOut()
	{
		RsSingleton<SaveDataManager>.Instance.Load();
		while (!RsSingleton<SaveDataManager>.Instance.IsLoaded)
		{
			yield return null;
		}
		SetUpLocalData();
		bool finish = false;
		RsSingleton<SetUpManager>.Instance.StartSetUpScreenshot(delegate
		{
			finish = true;
		});
		while (!finish)
		{
			yield return null;
		}
		bool isOut = false;
		// Toggle index 4 is switched inside the fade-out callback, so the change happens while the
		// screen is black.
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.FAST, delegate
		{
			sceneToggle.indexValue = 4;
			isOut = true;
		});
		while (!isOut)
		{
			yield return null;
		}
		bool isIn = false;
		RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
			isIn = true;
		});
		while (!isIn)
		{
			yield return null;
		}
		NextStep();
	}

	/// <summary>
	/// Clamps to 0–100 before display. For example, 123.4 gives a bar of 1 and label "100", while
	/// 42.6 gives 0.426 and "43", since "f0" rounds to whole numbers.
	/// </summary>
	private void UpdatePercent(float percent)
	{
		percent = UnityEngine.Mathf.Min(percent, 100f);
		percent = UnityEngine.Mathf.Max(0f, percent);
		if (progressBar != null)
		{
			progressBar.value = percent / 100f;
		}
		percentLabel.text = percent.ToString("f0");
	}

	private void UpdatePercent2(float percent)
	{
		// No clamping here: the value is passed on as percent/100.
		if (progressBar3 != null)
		{
			progressBar3.value = percent / 100f;
		}
		percentLabel3.text = percent.ToString("f0");
	}

	/// <summary>
	/// Progress here is a 0–1 fraction. For example, 0.257 sets bar 2 to 0.257 and the label to
	/// "26", and 1.4 clamps to 1 and "100". While the mini-game dialog exists it gets the raw value
	/// instead.
	/// </summary>
	private void UpdatePercent3(float percent)
	{
		if (gameDialog != null)
		{
			gameDialog.UpdatePercent(percent);
		}
		else
		{
			percent = UnityEngine.Mathf.Min(percent, 1f);
			percent = UnityEngine.Mathf.Max(0f, percent);
			if (progressBar2 != null)
			{
				progressBar2.value = percent;
			}
			percent *= 100f;
			percentLabel2.text = percent.ToString("f0");
		}
	}

	private void SetUpLocalData()
	{
		SaveDataManager.SoundConfig soundConfig = RsSingleton<SaveDataManager>.Instance.GetSoundConfig();
		bool isChanged = false;
		// On first run (isInit false), volumes default to SE 0.5, BGM 0.5 and master 1 and are
		// saved. Otherwise the stored values are applied unchanged, with no save.
		if (!soundConfig.isInit)
		{
			soundConfig.seVolume = 0.5f;
			soundConfig.bgmVolume = 0.5f;
			soundConfig.masterVolume = 1f;
			soundConfig.isInit = true;
			RsSingleton<SaveDataManager>.Instance.SetSoundConfig(soundConfig);
			isChanged = true;
		}
		SoundManager.SetBgmVolume(soundConfig.bgmVolume);
		SoundManager.SetSeVolume(soundConfig.seVolume);
		SoundManager.SetMasterVolume(soundConfig.masterVolume);
		// Restores the last enhance and limit-break base card IDs from local save into smithWork.
		masterDataManager.smithWork.enhanceData.userCardId = RsSingleton<SaveDataManager>.Instance.localSaveData.lastEnhanceBaseUserCardId;
		masterDataManager.smithWork.limitBreakData.userCardId = RsSingleton<SaveDataManager>.Instance.localSaveData.lastLimitBreakBaseUserCardId;
		if (isChanged)
		{
			RsSingleton<SaveDataManager>.Instance.Save();
		}
		LogHelper.LogWarning("@@@ Finish Load!!!");
	}

	private void NextStep()
	{
		// Advances to the next enum value and runs it at once.
		step = (STEP)((int)step + 1);
		Step();
	}

	private void SetUpFin()
	{
		// In the tutorial, setup continues to DOWNLOAD; otherwise it jumps to END, skipping
		// download, title and movie.
		if (UIScreen.IsTutorial())
		{
			step = STEP.DOWNLOAD;
			Step();
		}
		else
		{
			StepEnd();
		}
	}

	private void StepOP()
	{
		step = STEP.OPMOVIE;
		Step();
	}

	private void StepEnd()
	{
		step = STEP.END;
		Step();
	}

	private void StepTop()
	{
		step = STEP.TOP;
		Step();
	}

	private void StartDownload()
	{
		// Three cases. If pending tasks are at least GameAssetDownLoadMinSize (for example, size
		// 25 against a minimum of 10), the mini game starts. If they are smaller, the reward API
		// runs, then the plain view appears and DownloadFin later advances. If nothing is pending,
		// the reward API runs, then NextStep moves to TOP.
		RsAssetBundleController.LoadTasks loadTasks = RsSingleton<SetUpManager>.Instance.StartSetUpBackground(UpdatePercent3, DownloadFin);
		if (loadTasks != null && loadTasks.MaxTasks > 0 && !loadTasks.IsDone)
		{
			Debug.LogWarning("UIScreenLogo.StartDownload tasks.size=" + loadTasks.GetSize() + " setting=" + masterDataManager.Instance.GameAssetDownLoadMinSize);
			if (loadTasks.GetSize() >= masterDataManager.Instance.GameAssetDownLoadMinSize)
			{
				m_IsStartDownload = true;
				RsUtil.StartCoroutineSafe(this, StartMiniGame(loadTasks));
			}
			else
			{
				MiniGameRewardApi(StartDownloadNormal);
			}
		}
		else
		{
			MiniGameRewardApi(NextStep);
		}
	}

	/// <summary>
	/// Sends the stored mini-game hit count only in the tutorial and when it is non-zero. For
	/// example, with a hit count of 7 the score sent is 7. On success the stored keys are deleted
	/// before continuing. On failure it calls itself again, so apiFinAction runs only after a
	/// success or when nothing is sent.
	/// </summary>
	private void MiniGameRewardApi(System.Action apiFinAction)
	{
		if (!UIScreen.IsTutorial())
		{
			apiFinAction();
			return;
		}
		int hitCount = UnityEngine.PlayerPrefs.GetInt("AssetGameHit", 0);
		if (hitCount == 0)
		{
			apiFinAction();
			return;
		}
		List<APIRequestBase> list = new List<APIRequestBase>();
		APITutorialAssetGameClear clearRequest = new APITutorialAssetGameClear();
		clearRequest.score = hitCount;
		list.Add(clearRequest);
		list.Add(new APITutorialAssetGameInfo());
		APIAgent.Instance.Access<APIResponseBase>(list, delegate
		{
			UnityEngine.PlayerPrefs.DeleteKey("AssetGameScore");
			UnityEngine.PlayerPrefs.DeleteKey("AssetGameHit");
			UnityEngine.PlayerPrefs.Save();
			apiFinAction();
		}, delegate
		{
			MiniGameRewardApi(apiFinAction);
		});
	}

	private void StartDownloadNormal()
	{
		// Only switches the view; advancing is left to DownloadFin.
		sceneToggle.indexValue = 5;
	}

	private IEnumerator StartMiniGame(RsAssetBundleController.LoadTasks tasks)
	{
		bool isOut = false;
		RsGUIManager.CameraFadeBlackOut(RsGUIManager.FADE_SPEED.FAST, delegate
		{
			isOut = true;
		});
		while (!isOut)
		{
			yield return null;
		}
		// An extra frame passes after the fade-out before the view switches to index 1 and the
		// mole dialog opens. Closing the dialog moves the flow to TOP.
		yield return null;
		sceneToggle.indexValue = 1;
		UIDialogAssetGameMole.Loading = false;
		UIDialogAssetGameMole.InTutorial = true;
		gameDialog = RsGUIManager.ReqDialog<UIDialogAssetGameMole>("AssetGame/UIDialogAssetGameMole", true, delegate
		{
			StepTop();
		}, this);
		while (!gameDialog.isOnShowned)
		{
			yield return null;
		}
		// If the tasks finished during the fade, DownloadFin found no dialog and did nothing, so
		// LoadFinish is called here once the dialog is shown.
		if (tasks == null || tasks.MaxTasks == 0 || tasks.IsDone)
		{
			gameDialog.LoadFinish();
		}
		RsGUIManager.CameraFadeBlackIn(RsGUIManager.FADE_SPEED.NORMAL, delegate
		{
		});
	}

	private void DownloadFin()
	{
		// Acts on the step only while still in DOWNLOAD. It passes completion to the mini game if
		// one exists, advances to TOP in the small-download path, and does nothing while the mini
		// game is starting.
		if (step == STEP.DOWNLOAD)
		{
			if (gameDialog != null)
			{
				gameDialog.LoadFinish();
			}
			else if (!m_IsStartDownload)
			{
				NextStep();
			}
		}
		RsSingleton<TutorialManager>.Instance.isDownLoadStart = true;
	}

	/// <summary>
	/// Sets a fixed quest selection (world 1, area 2, stage 4, mission 10, progress 50), zeroes the
	/// alpha of the "[Barrier_Fading]" panel and starts a _DEBUG quest.
	/// </summary>
	private void TestSokkouQuestStart()
	{
		masterDataManager.Instance.QuestRaidbossMovieInfo = new uQuestRaidbossMovieInfo();
		masterDataManager.questWork.SelectWorldId = 1;
		masterDataManager.questWork.SelectAreaId = 2;
		masterDataManager.questWork.SelectStageId = 4;
		masterDataManager.questWork.SelectMissionId = 10;
		masterDataManager.questWork.SelectMissionProgress = 50;
		masterDataManager.questWork.SelectStoryMissionProgress = 50;
		UnityEngine.GameObject.Find("[Barrier_Fading]").GetComponent<UIPanel>().alpha = 0f;
		masterDataManager.questWork._DebugMotionType = 1;
		RsSingleton<BattleManager>.Instance.StartQuest(BattleManager.QUEST_TYPE._DEBUG);
	}

	public void OnClick_Next()
	{
		// Without terms acceptance, the terms dialog's callback stores acceptance, saves and
		// advances.
		if (!RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse)
		{
			string dialogPath = "Tutorial/UIDialogTutorialTermsOfUse";
			UIDialogTutorialTermsOfUse termsDialog = RsGUIManager.ReqDialog<UIDialogTutorialTermsOfUse>(dialogPath);
			termsDialog.Initialize(delegate
			{
				RsSingleton<SaveDataManager>.Instance.localSaveData.agreeTermsOfUse = true;
				RsSingleton<SaveDataManager>.Instance.Save();
				NextStep();
			});
		}
		else if (RsSingleton<TutorialManager>.Instance.IsSaveProgress && RsSingleton<SaveDataManager>.Instance.GetTutorialProgress() > 3)
		{
			UIDialogTutorialSkip skipDialog = RsGUIManager.ReqDialog<UIDialogTutorialSkip>("Tutorial/UIDialogTutorialSkip");
			skipDialog.BootAsConitnue(OnCallbackFirst, OnCallbackContinue);
		}
		else
		{
			NextStep();
		}
	}

	private void OnClick_Option()
	{
		RsGUIManager.ReqDialog("UIDialogOpningOptuion");
	}

	/// <summary>
	/// Resets the tutorial on the server. On success, local progress is zeroed and saved before
	/// advancing; on failure the flow stays where it is.
	/// </summary>
	private void OnCallbackFirst()
	{
		APIRequestTutorialReset apiObject = new APIRequestTutorialReset();
		APIAgent.Instance.Access<APIResponseTutorialReset>(apiObject, delegate
		{
			RsSingleton<SaveDataManager>.Instance.SetTutorialProgress(0);
			RsSingleton<SaveDataManager>.Instance.Save();
			NextStep();
		}, delegate
		{
		});
	}

	private void OnCallbackContinue()
	{
		RsSingleton<TutorialManager>.Instance.ResetStepForAPI();
		TutorialManager.UpdateStep tutorialProgress = (TutorialManager.UpdateStep)RsSingleton<SaveDataManager>.Instance.GetTutorialProgress();
		// Progress below SHOP_START advances to the movie via NextStep, and at or beyond it the
		// flow jumps to END.
		if (tutorialProgress < TutorialManager.UpdateStep.SHOP_START)
		{
			NextStep();
		}
		else
		{
			StepEnd();
		}
	}
}
