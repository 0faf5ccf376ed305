/*
 * Debug overlay that copies flags and counters from an RsDebugMonitor component on the
 * "GameManager" object into labels. Init finds that component, sets which labels are visible
 * through SetView, then shows the dialog only when the PlayerPrefs key "DebugMonitor" is 1 and
 * hides it otherwise. Update refreshes each frame only the labels whose flag is on, except the
 * performance line, which is written every frame. The static UpdateView reapplies label visibility
 * through a coroutine that first waits for the component reference. OnHidden deactivates the
 * object, so ShowDialog must reactivate it before requesting the show.
 */
using UnityEngine;
using System.Collections;

public class UIDialogDebugMonitor : UIDialog
{
    [SerializeField]
    UIGrid Grid = null;

    [SerializeField]
    UILabel LabelFps = null;
    [SerializeField]
    UILabel LabelMemory = null;
    [SerializeField]
    UILabel LabelMono = null;
    [SerializeField]
    UILabel LabelTexture = null;
    [SerializeField]
    UILabel LabelAudio = null;
    [SerializeField]
    UILabel LabelParticle = null;
    [SerializeField]
    UILabel LabelBlueScreen = null;
    [SerializeField]
    UILabel LabelLowPerformance = null;
    [SerializeField]
    UILabel LabelLowResolution = null;
    [SerializeField]
    UILabel LabelWWWTime = null;
	[SerializeField]
	UILabel LabelPerformance = null;
	

	// RsDebugMonitor情報
    [SerializeField]
    RsDebugMonitor rsDebugMonitor;

    [SerializeField]
    UILabel LabelExMemory = null;

    protected override IEnumerator Init()
    {
        var go = GameObject.Find("GameManager");
        // Assumes an object named "GameManager" exists; the reference found here gates Update and
        // SetViewCoroutine.
        rsDebugMonitor = go.GetComponent<RsDebugMonitor>();

        // Visibility is applied before show or hide, so the first visible frame already has the
        // right labels.
        SetView();

        // メモリ情報の表示
        if (PlayerPrefs.GetInt("DebugMonitor", 0) == 1)
        {
            ShowDialog();
        }
        else
        {
            HideDialog();
        }

        yield break;
    }

    /// <summary>
    /// Every static entry point resolves the instance through RsGUIManager by this tag under the
    /// Impotant screen tag; the null passed in is forwarded as it stands.
    /// </summary>
    private static UIDialogDebugMonitor GetDialog(bool _anim = true)
    {
        return RsGUIManager.GetDialogWithTag<UIDialogDebugMonitor>("UIDialogDebugMonitor", _anim, null, UIScreen.Tag.Impotant);
    }

    public static void ShowDialog(bool _anim = true)
    {
        var dialog = GetDialog();
        if (dialog)
        {
            // OnHidden leaves the object inactive, so it has to be switched back on or ReqShow
            // would act on a disabled object.
            dialog.gameObject.SetActive(true);
            dialog.ReqShow(_anim);
        }
    }

    public static void HideDialog(bool _anim = true)
    {
        var dialog = GetDialog();
        if (dialog)
        {
            dialog.ReqHide(_anim);
        }
    }

    protected override void OnHidden()
    {
        base.OnHidden();

        // 非表示化
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Until Init has stored the component, nothing is drawn.
        if (null == rsDebugMonitor)
        {
            return;
        }

		// FPS
        if (rsDebugMonitor.isFps)
        {
            // At or below the threshold counts as slow: with fps 30 and outFps 30 the label turns
            // red, and at 31 it is white.
            if (rsDebugMonitor.fps <= rsDebugMonitor.outFps)
            {
                LabelFps.color = Color.red;
            }
            else
            {
                LabelFps.color = Color.white;
            }

            // Shows measured against target, e.g. "FPS:45 / 60".
            LabelFps.text = "FPS:" + rsDebugMonitor.fps + " / " + Application.targetFrameRate;
        }

		// 全てのメモリー
        if (rsDebugMonitor.isAllMemorySize)
        {
            float mem = Neptune.Common.NpDebugProfiler.GetObjectSize<Object>(Neptune.Common.NpDebugProfilerType.MByte).allSize;
            // F1 rounds to one decimal, so 123.46 is shown as "123.5MB".
            LabelMemory.text = "All Memory : " + string.Format("{0:F1}MB", mem);
        }

		// 全ての拡張メモリ
        if (rsDebugMonitor.isExMemorySize)
        {
            int mem = Neptune.Common.NpDeviceInfo.GetSystemAvailMem();
            // The raw figure is divided by 1024 to get megabytes, so 2048000 is shown as
            // "2000.0MB".
            string strMem = "AvailableMemory: " + string.Format("{0:F1}MB", mem / 1024.0f);
            LabelExMemory.text = strMem;
        }

		// 全てのMono
		if (rsDebugMonitor.isAllMonoSize)
		{
			var used = Neptune.Common.NpDebugProfiler.GetMonoUsedSize(Neptune.Common.NpDebugProfilerType.MByte);
			var total = Neptune.Common.NpDebugProfiler.GetMonoHeapSize(Neptune.Common.NpDebugProfilerType.MByte);
			LabelMono.text = "Mono : " + string.Format("{0:F1}MB", used) + " / " + string.Format("{0:F1}MB", total);
		}

		//全てのテクスチャ
        if (rsDebugMonitor.isAllTextureSize)
        {
			var size = Neptune.Common.NpDebugProfiler.GetObjectSize<Texture>(Neptune.Common.NpDebugProfilerType.MByte).allSize;
			var count = Neptune.Common.NpDebugProfiler.GetObjectSize<Texture>(Neptune.Common.NpDebugProfilerType.MByte).item.Count;
			// The count is the number of Texture entries the profiler returned, and the size is
			// their total in megabytes.
			LabelTexture.text = "Texture : " + count + "/ Size : " + string.Format("{0:F1}MB", size);
        }
		
		//全てのオーディオ
        if (rsDebugMonitor.isAllAudio)
        {
			var size = Neptune.Common.NpDebugProfiler.GetObjectSize<AudioClip>(Neptune.Common.NpDebugProfilerType.MByte).allSize;
			var count = Neptune.Common.NpDebugProfiler.GetObjectSize<AudioClip>(Neptune.Common.NpDebugProfilerType.MByte).item.Count;
			LabelAudio.text = "Audio  : " + count + "/ Size : " + string.Format("{0:F1}", size);
        }

		// パーティクルの数を表示
        if (rsDebugMonitor.isParticleInfoShow)
        {
            // Reads as active particle systems / total particle systems | total particles, e.g.
            // "PS: 3 / 10 | 512".
            LabelParticle.text = "PS: " + rsDebugMonitor.m_activePsCount + " / " + rsDebugMonitor.m_totalPsCount + " | " + rsDebugMonitor.m_totalParticleCount;
        }

		// WWW時間
        if (rsDebugMonitor.isWWWTime)
        {
            string strDiffResult;
            // Both spans come from APIAgent timestamps: transfer is end minus start, and callback
            // is callback-end minus end. "ss\.ff" prints only the seconds component with
            // hundredths, so 1.25 s appears as "01.25" and spans of a minute or more show only
            // their leftover seconds.
            strDiffResult = string.Format("WWW: 通信=" + "{0:ss\\.ff}, CB=" + "{1:ss\\.ff} Err={2}",
                APIAgent.Instance.WWWEndTime.Subtract(APIAgent.Instance.WWWStartTime),
                APIAgent.Instance.WWWEndCbTime.Subtract(APIAgent.Instance.WWWEndTime),
                APIAgent.Instance.WWWErrorCount);
            LabelWWWTime.text = strDiffResult;
        }

		// パフォーマンス
		string textPerf;
		// Written whatever the flags say, and SetView never hides this label. A scale of 0.75
		// appears as "(x0.75)".
		textPerf = string.Format("Performance: Level={0}, Reso={1}x{2} (x{3:F2})",
			PerformanceManager.performanceLevel,
			Screen.width, Screen.height, ResolutionManager.currentScale);
		LabelPerformance.text = textPerf;
	}

    public static void UpdateView()
    {
        var dialog = GetDialog();
        // Only an active instance refreshes, because a coroutine cannot be started on an inactive
        // object.
        if (dialog && dialog.gameObject.activeSelf)
        {
            dialog.StartCoroutineSafe(dialog.SetViewCoroutine());
        }
    }

    IEnumerator SetViewCoroutine()
    {
        // Polls once per frame, so a refresh requested before Init has run is applied as soon as
        // the reference exists.
        while (rsDebugMonitor == null)
        {
            yield return null;
        }

        SetView();
    }

    private void SetView()
    {
        // Each label follows its own flag. The blue-screen, low-performance and low-resolution
        // labels are only shown or hidden here, and Update never writes their text.
        this.LabelFps.gameObject.SetActive(rsDebugMonitor.isFps);

        // memory
        this.LabelMemory.gameObject.SetActive(rsDebugMonitor.isAllMemorySize);
        this.LabelExMemory.gameObject.SetActive(rsDebugMonitor.isExMemorySize);
        // mono
        this.LabelMono.gameObject.SetActive(rsDebugMonitor.isAllMonoSize);
        // texture
        this.LabelTexture.gameObject.SetActive(rsDebugMonitor.isAllTextureSize);
        // audio
        this.LabelAudio.gameObject.SetActive(rsDebugMonitor.isAllAudio);
        // particle
        this.LabelParticle.gameObject.SetActive(rsDebugMonitor.isParticleInfoShow);
        this.LabelBlueScreen.gameObject.SetActive(rsDebugMonitor.isEnableBlueScreen);
        this.LabelLowPerformance.gameObject.SetActive(rsDebugMonitor.isLowPerformance);
        this.LabelLowResolution.gameObject.SetActive(rsDebugMonitor.isLowResolution);
        // WWW
        this.LabelWWWTime.gameObject.SetActive(rsDebugMonitor.isWWWTime);

        // Lays the grid out again after labels have been switched on or off.
        Grid.Reposition();
    }
}
