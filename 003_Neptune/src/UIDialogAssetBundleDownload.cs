/*
 * Shows a download progress dialog with a cross-fading slideshow of five images picked from master
 * data. ShowDialog creates and shows the dialog, Init keeps the screen awake and waits for
 * StartSlideAnimation to load the images, and the caller then passes load tasks to StartTasks or
 * StartTasksWithDummyProgress. Each frame, OnUpdate advances the slideshow through FadeTexture
 * once autoFadeTime has passed and moves the bar from the task counters. When the tasks finish,
 * EndProgress plays PlayDownLoadComplete, which fills the bar, closes the dialog and then invokes
 * OnComplete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIDialogAssetBundleDownload : UIDialog
{
	[HideInInspector]
	public string m_PageName;

	[SerializeField]
	[Header("注意! Applyする際、このGameObjectをInActiveにしてください.")]
	private Transform SlideImageBox;

	[SerializeField]
	private UIWidget ShowImageWidgetA;

	[SerializeField]
	private UICanvasWidgetBase ShowImageWidgetBaseA;

	[SerializeField]
	private UITexture ShowImageA;

	[SerializeField]
	private UIWidget ShowImageWidgetB;

	[SerializeField]
	private UICanvasWidgetBase ShowImageWidgetBaseB;

	[SerializeField]
	private UITexture ShowImageB;

	[SerializeField]
	private UICompositeToggle TogglePageIcon;

	[SerializeField]
	private List<GameObject> PageIconList;

	[SerializeField]
	private UIScrollView ScrollView;

	[SerializeField]
	private GameObject TexParent;

	[SerializeField]
	private GameObject ArrowLeft;

	[SerializeField]
	private GameObject ArrowRight;

	[SerializeField]
	private UICenterOnChild CenterOnChild;

	[SerializeField]
	private UIAutoScroll AutoScroll;

	/// <summary>
	/// Textures for the slideshow, appended by the async load callbacks in the order they arrive.
	/// </summary>
	private List<Texture2D> ImageList = new List<Texture2D>();

	/// <summary>
	/// Accumulated time since the last slide change; reset by clicks and by each finished fade.
	/// </summary>
	private float deltaTime;

	[SerializeField]
	private float autoFadeTime = 5f;

	[SerializeField]
	public UICompositeToggle toggleDownloadState;

	public Action OnComplete;

	public UIProgressBar m_Progress;

	public UILabel m_CurrentNum;

	public UILabel m_CurrentMax;

	private RsAssetBundleController.LoadTasks m_Tasks;

	private float _displayProgressNum;

	private float _displayProgressMax = 1f;

	private bool m_IsDummyProgress;

	private float m_DummyProgressTime;

	private float m_DummyProgressStartTime;

	/// <summary>
	/// Index into ImageList of the slide currently shown, which is also the page icon index.
	/// </summary>
	private int showTextureCount;

	/// <summary>
	/// False while texture A is the visible layer, true while B is; flipped after each fade.
	/// </summary>
	private bool isFadeOutA;

	/// <summary>
	/// Starts true so OnUpdate polls nothing until a StartTasks call clears it.
	/// </summary>
	private bool m_IsComplete = true;

	/// <summary>
	/// Blocks a second FadeTexture from running while one is in progress.
	/// </summary>
	private bool isFading;

	/// <summary>
	/// The setter ignores values below the current one or above the maximum, so the bar never moves
	/// backwards: with 3.4 shown, a value of 3.2 is dropped.
	/// </summary>
	private float DisplayProgressNum
	{
		get
		{
			return _displayProgressNum;
		}
		set
		{
			if (!(value < _displayProgressNum) && !(value > DisplayProgressMax))
			{
				_displayProgressNum = value;
			}
		}
	}

	/// <summary>
	/// Only accepts values of at least 1 that do not shrink the maximum, so a MaxTasks of 0 leaves
	/// it at 1 and later divisions never divide by zero.
	/// </summary>
	private float DisplayProgressMax
	{
		get
		{
			return _displayProgressMax;
		}
		set
		{
			if (!(value < 1f) && !(value < _displayProgressMax))
			{
				_displayProgressMax = value;
			}
		}
	}

	public static UIDialogAssetBundleDownload ShowDialog(bool _anim = true, float _waitTime = 0f, Action _act = null)
	{
		// The Unity bool conversion is false when the dialog could not be created, in which case
		// the result is returned without setup.
		UIDialogAssetBundleDownload result = RsGUIManager.ReqDialogIndependent<UIDialogAssetBundleDownload>("Others/UIDialogAssetBundleDownload_UpdateTAIOU", _anim, null);
		if ((bool)result)
		{
			result.OnComplete = _act;
			result.gameObject.SetActive(true);
			result.ReqShow(_anim, false);
		}
		return result;
	}

	protected override IEnumerator Init()
	{
		UIDialogLoadingConnect.SetForceHide();
		// -1 is SleepTimeout.NeverSleep; the back button restores -2, SystemSetting.
		Screen.sleepTimeout = -1;
		// Floors the slide interval at five seconds whatever the inspector holds.
		if (autoFadeTime < 5f)
		{
			autoFadeTime = 5f;
		}
		yield return StartCoroutine(StartSlideAnimation());
	}

	private void OnDownLoadComplete()
	{
		RsUtil.StartCoroutineSafe(this, PlayDownLoadComplete());
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
		Screen.sleepTimeout = -2;
	}

	private IEnumerator PlayDownLoadComplete()
	{
		// Forces a full bar and matching labels, then waits a tenth of a second so the finished
		// state is visible before closing and calling OnComplete.
		m_Progress.value = 1f;
		m_CurrentNum.text = m_CurrentMax.text;
		yield return new WaitForSeconds(1f / 10f);
		OnClick_BackButton();
		if (OnComplete != null)
		{
			OnComplete();
		}
	}

	public void StartTasks(RsAssetBundleController.LoadTasks tasks, string label = "ダウンロード中…")
	{
		// Null or already finished tasks complete the dialog at once without touching the bar.
		if (tasks == null || tasks.IsDone)
		{
			EndProgress();
			return;
		}
		m_Tasks = tasks;
		// Progress is counted in tasks: with 10 tasks the label shows "10" and the bar starts at
		// 0/10.
		DisplayProgressMax = m_Tasks.MaxTasks;
		DisplayProgressNum = 0f;
		m_CurrentMax.text = DisplayProgressMax.ToString();
		m_CurrentNum.text = DisplayProgressNum.ToString("f0");
		m_Progress.value = DisplayProgressNum / DisplayProgressMax;
		m_IsDummyProgress = false;
		RsUtil.StartCoroutineSafe(this, WaitFadeStartTasks());
	}

	public void StartTasksWithDummyProgress(RsAssetBundleController.LoadTasks tasks, float progressTime, string label = "ダウンロード中…")
	{
		// Shows a time-driven bar from 0 to 1 instead of task counts.
		m_Tasks = tasks;
		m_CurrentNum.text = "0.00";
		m_CurrentMax.text = "1";
		m_Progress.value = 0f;
		m_IsDummyProgress = true;
		m_DummyProgressTime = progressTime;
		m_DummyProgressStartTime = Time.time;
		RsUtil.StartCoroutineSafe(this, WaitFadeStartTasks());
	}

	private IEnumerator WaitFadeStartTasks()
	{
		// Clearing this lets OnUpdate start polling m_Tasks on the next frame.
		m_IsComplete = false;
		yield break;
	}

	protected override void OnUpdate()
	{
		base.OnUpdate();
		deltaTime += Time.fixedDeltaTime;
		// Once the interval is reached this starts a fade every frame, but isFading turns away the
		// extra ones and the finished fade resets deltaTime.
		if (deltaTime >= autoFadeTime)
		{
			StartCoroutine(FadeTexture(true));
		}
		// In dummy mode this branch takes priority over task polling while the bar is below 1;
		// elapsed time over progressTime is capped at 0.99, so only PlayDownLoadComplete sets it
		// to 1.
		if (m_IsDummyProgress && m_Progress.value < 1f)
		{
			float progress = Mathf.Clamp((Time.time - m_DummyProgressStartTime) / m_DummyProgressTime, 0f, 0.99f);
			m_Progress.value = progress;
			m_CurrentNum.text = progress.ToString("f0");
		}
		else if (!m_IsComplete)
		{
			if (m_Tasks == null)
			{
				EndProgress();
			}
			else if (m_Tasks.IsDone)
			{
				EndProgress();
			}
			else
			{
				// Whole tasks done plus the fraction of the current one: 2 + 0.4 with a maximum of
				// 10 gives a bar of 0.24 and a label of "2".
				DisplayProgressNum = m_Tasks.CurrentTask + m_Tasks.ChildProgress;
				m_Progress.value = DisplayProgressNum / DisplayProgressMax;
				m_CurrentNum.text = DisplayProgressNum.ToString("f0");
			}
		}
	}

	public void EndProgress()
	{
		OnDownLoadComplete();
		// Stops the polling in OnUpdate so completion is not started again.
		m_IsComplete = true;
	}

	private IEnumerator StartSlideAnimation()
	{
		string pageId = m_PageName;
		bool useLocalData = false;
		int loginCount = 0;
		// With a user status the selection uses the login count and the fixed leading images
		// below; without one, or when nothing matches, it falls back to the page-only entry with
		// purely random picks.
		if (masterDataManager.Instance.UserStatus != null)
		{
			loginCount = masterDataManager.Instance.UserStatus.playerInfo.loginCount;
			useLocalData = true;
		}
		AssetDownloadLocalData assetDownload = masterDataManager.Instance.GetAssetDownloadForScreenIdAndLoginCount(pageId, loginCount);
		if (assetDownload == null)
		{
			useLocalData = false;
			assetDownload = masterDataManager.Instance.GetAssetDownloadForScreenId(m_PageName);
		}
		List<string> pathList = (assetDownload == null) ? null : assetDownload.GetPathList();
		if (pathList != null)
		{
			List<int> pickUpTexIndex = new List<int>();
			if (useLocalData)
			{
				// The first DisplayCount images, at most five, are always shown in order, and the
				// rest of the five slots are filled with random picks from index 1 up. With
				// DisplayCount 2 and 7 paths, indices 0 and 1 are fixed and three distinct indices
				// from 2 to 6 follow.
				int selectCount = assetDownload.DisplayCount;
				if (selectCount >= 5)
				{
					selectCount = 5;
				}
				for (int j = 0; j < selectCount; j++)
				{
					pickUpTexIndex.Add(j);
				}
				for (int i2 = selectCount; i2 < 5 && i2 < pathList.Count - ((selectCount > 0) ? 0 : 1); i2++)
				{
					// The integer Random.Range excludes its upper bound. A duplicate pick repeats
					// the same slot, and the loop stops once no unpicked index is left.
					int ranIndex = UnityEngine.Random.Range(1, pathList.Count);
					if (!pickUpTexIndex.Contains(ranIndex))
					{
						pickUpTexIndex.Add(ranIndex);
					}
					else
					{
						i2--;
					}
				}
			}
			else
			{
				// Up to five distinct random indices from the whole list.
				for (int i2 = 0; i2 < 5 && i2 < pathList.Count; i2++)
				{
					int ranIndex = UnityEngine.Random.Range(0, pathList.Count);
					if (!pickUpTexIndex.Contains(ranIndex))
					{
						pickUpTexIndex.Add(ranIndex);
					}
					else
					{
						i2--;
					}
				}
			}
			List<string> pickupTexPath = new List<string>();
			foreach (int index2 in pickUpTexIndex)
			{
				pickupTexPath.Add(pathList[index2]);
			}
			int cnt = 0;
			foreach (string item in pickupTexPath)
			{
				RsSingleton<RsAssetManager>.Instance.LoadImageAsync(item, delegate(Texture2D tex)
				{
					// A destroyed dialog compares equal to null in Unity, so callbacks arriving
					// after it closes are dropped.
					if (this != null)
					{
						ImageList.Add(tex);
					}
				});
				cnt++;
			}
		}
		// The slideshow starts only after five textures have arrived.
		while (ImageList.Count != 5)
		{
			yield return 0;
		}
		showTextureCount = 0;
		ShowImageA.mainTexture = ImageList[showTextureCount];
		ShowImageB.mainTexture = ImageList[showTextureCount + 1];
		if (ImageList.Count < 2)
		{
			ArrowLeft.SetActive(false);
			ArrowRight.SetActive(false);
			TogglePageIcon.gameObject.SetActive(false);
		}
		else
		{
			ArrowLeft.SetActive(true);
			ArrowRight.SetActive(true);
			TogglePageIcon.gameObject.SetActive(true);
		}
		UpdatePageIcon();
		ShowImageWidgetBaseA.CanvasIn();
		ShowImageWidgetBaseB.CanvasIn();
		// A starts as the visible layer, matching isFadeOutA being false.
		ShowImageWidgetA.alpha = 1f;
	}

	private void UpdatePageIcon()
	{
		if (ImageList != null)
		{
			TogglePageIcon.SetIndexValue(showTextureCount);
		}
	}

	private void OnClick_ShowImageNext()
	{
		deltaTime = 0f;
		StartCoroutine(FadeTexture(true));
	}

	private void OnClick_ShowImagePrev()
	{
		deltaTime = 0f;
		StartCoroutine(FadeTexture(false));
	}

	private void CenterOn(bool toRight)
	{
		if (!(bool)CenterOnChild)
		{
			return;
		}
		int childCount = CenterOnChild.transform.childCount;
		if (childCount == 0 || !CenterOnChild.centeredObject || !ScrollView || ScrollView.isDragging)
		{
			return;
		}
		int currentSiblingIndex = CenterOnChild.centeredObject.transform.GetSiblingIndex();
		int nextIndex = 0;
		if (toRight)
		{
			// Wraps around the children: with 5 children, right from 4 goes to 0 and left from 0
			// goes to (0 + 5 - 1) % 5 = 4.
			nextIndex = (currentSiblingIndex + 1) % childCount;
		}
		else
		{
			nextIndex = (currentSiblingIndex + childCount - 1) % childCount;
		}
		Transform target = null;
		foreach (Transform item in CenterOnChild.transform)
		{
			if (item.GetSiblingIndex() == nextIndex)
			{
				target = item;
				break;
			}
		}
		CenterOnChild.CenterOn(target);
		AutoScroll.Restart();
	}

	private IEnumerator FadeTexture(bool toRight)
	{
		if (isFading)
		{
			yield break;
		}
		isFading = true;
		int showCount = showTextureCount;
		// The slide index wraps the same way, so with five images right from 4 gives 0 and left
		// from 0 gives 4.
		if (toRight)
		{
			showCount++;
			if (showCount >= ImageList.Count)
			{
				showCount = 0;
			}
		}
		else
		{
			showCount--;
			if (showCount < 0)
			{
				showCount = ImageList.Count - 1;
			}
		}
		float toAlphaA = 0f;
		float toAlphaB = 0f;
		while (ImageList.Count <= 0)
		{
			yield return null;
		}
		// The next texture goes onto the hidden layer, which fades in while the visible one fades
		// out.
		if (!isFadeOutA)
		{
			ShowImageB.mainTexture = ImageList[showCount];
			StartCoroutine(ShowImageWidgetBaseA.FadeOut(false, false));
			StartCoroutine(ShowImageWidgetBaseB.FadeIn(false));
			toAlphaA = 0.01f;
			toAlphaB = 1f;
		}
		else
		{
			ShowImageA.mainTexture = ImageList[showCount];
			StartCoroutine(ShowImageWidgetBaseA.FadeIn(false));
			StartCoroutine(ShowImageWidgetBaseB.FadeOut(false, false));
			toAlphaA = 1f;
			toAlphaB = 0.01f;
		}
		// Waits for the widgets to reach their target alphas before committing the new index.
		while (ShowImageWidgetA.alpha != toAlphaA && ShowImageWidgetB.alpha != toAlphaB)
		{
			yield return 0;
		}
		showTextureCount = showCount;
		UpdatePageIcon();
		if (!isFadeOutA)
		{
			isFadeOutA = true;
		}
		else
		{
			isFadeOutA = false;
		}
		deltaTime = 0f;
		isFading = false;
	}

	private void OnCenterCallback(GameObject obj)
	{
		// Restarts the auto scroll whenever the scroll view finishes centering on a child.
		if (null != AutoScroll)
		{
			AutoScroll.Restart();
		}
	}

	private void OnClick_ShowImage_0()
	{
	}

	private void OnClick_ShowImage_1()
	{
	}

	private void OnClick_ShowImage_2()
	{
	}

	private void OnClick_ShowImage_3()
	{
	}

	private void OnClick_ShowImage_4()
	{
	}
}
