/*
 * Keeps process-wide performance settings in static fields and registers for low-memory
 * notifications from the device layer. Setting performanceLevel raises OnPerformanceLevelChanged
 * only when the value differs; levels 1 and 2 count as low performance. WaitForUnload clears the
 * sound cache and waits for Resources.UnloadUnusedAssets plus a fixed delay, but only above a
 * memory threshold.
 */
using System;
using System.Collections;
using UnityEngine;

public class PerformanceManager : RsSingleton<PerformanceManager>, Neptune.Common.INpOnLowMemoryListener
{
    private static bool _performanceLowEffect;
    private int frameCnt;
    public static float memoryUnloadUsage = 80;
    /// <summary>
    /// -1 means unset; Awake and OnDestroy reset it without raising the event.
    /// </summary>
    private static int _performanceLevel = -1;
    public static event Action<int> OnPerformanceLevelChanged;

    public static int performanceLevel
    {
        get { return _performanceLevel; }
        set
        {
            if (_performanceLevel != value)
            {
                _performanceLevel = value;

                if (OnPerformanceLevelChanged != null)
                {
                    OnPerformanceLevelChanged(_performanceLevel);
                }
            }
        }
    }

    public static bool performanceLowEffect
    {
        get { return _performanceLowEffect; }
        set { _performanceLowEffect = value; }
    }

    public static bool isLowPerformance
    {
        get { return _performanceLevel == 1 || _performanceLevel == 2; }
    }

    void Awake()
    {
        Neptune.Common.NpDeviceInfo.SetLowMemoryCallBack(name, this);
        _performanceLevel = -1;
    }

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }

    public IEnumerator WaitForUnload(GameObject go)
    {
        LogHelper.LogWarning("WaitForUnload Called From :" + go.name);
        // The threshold is 200 * 1024 = 204800, in the units GetMemoryUse returns; below it, the
        // coroutine ends at once.
        if (Neptune.Common.NpDeviceInfo.GetMemoryUse() > 200 * 1024)
        {
            CacheClear();
            var unload = Resources.UnloadUnusedAssets();

            while (!unload.isDone)
            {
                LogHelper.LogWarning("@@@ Resources.Unloadind ... " + unload.progress);
                yield return null;
            }
            yield return new WaitForSeconds(UISupporter.SCREEN_UNLOAD_AFTER_WAIT_TIME);
        }
    }


    void CacheClear()
    {
        SoundManager.SeClearCache();
    }

    void OnDestroy()
    {
        // Clearing the static event drops every subscriber along with this instance.
        OnPerformanceLevelChanged = null;
        _performanceLevel = -1;
    }

    /// <summary>
    /// Only logs current usage; nothing is unloaded.
    /// </summary>
    public void OnLowMemory()
    {
        LogHelper.LogWarning("OnLowMemory ... memUse : " + Neptune.Common.NpDeviceInfo.GetMemoryUse() + "  heepFree : " +
                      Neptune.Common.NpDeviceInfo.GetHeepFreeMemory());
    }

    void OnGUI()
    {
    }
}
