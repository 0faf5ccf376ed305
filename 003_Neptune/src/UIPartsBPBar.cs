/*
 * Drives a BP meter that refills over time. UpdateInit copies bp, bpMax, the unit recovery seconds
 * and the full-recovery time from masterDataManager's player info into the bar. Init runs it once
 * from Update, as soon as player info with bpMax > 0 exists. ReRead and resuming from pause run it
 * again. Each frame, Update works out the remaining seconds from the full-recovery time and
 * derives the current bp from them. It also sets IsFullBpLife and toggles timeRoot. The labels and
 * BpChangeCallback are refreshed only when a displayed second count changes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// BPメーターの処理
/// </summary>
[RequireComponent(typeof(UIBar))]
public class UIPartsBPBar : MonoBehaviour
{
    [SerializeField]
    public UIBar BPBar;
    [SerializeField]
    private UILabel LabelRemainTimeToNextRecovery;
    [SerializeField]
    private UILabel LabelRemainTimeToFullRecovery;

    [SerializeField]
    private GameObject timeRoot;
    [SerializeField]
    private string format = "mm:ss";

    private DateTime FullRecoveryTime;
    /// <summary>
    /// These are the last second counts written to the labels. Update compares against them, so the
    /// labels and BpChangeCallback change only when a whole second changes.
    /// </summary>
    private int DisplayingRemainTime;    // 表示用BP回復情報
    private int DisplayingRemainTimeToFullRecovery;    // 表示用BP回復情報
    /// <summary>
    /// Seconds per recovered BP point, which stays 30 until UpdateInit loads the master value.
    /// Update divides by it, so it must stay above zero.
    /// </summary>
    private int UnitRecoverySeconds = 30;

    private int bpMax;
    private int bp;

    // BPが変化したタイミングで一度だけ実行したい処理があったため、コールバックとして追加しました
    public Action BpChangeCallback = null;

    private bool Initialized = false;
    private void Init()
    {
        // If player info is not ready yet, Initialized stays false and Update tries again next
        // frame.
        if (!UpdateInit())
        {
            return;
        }

        if (BPBar)
        {
            // Update calls Init only once bpMax > 0, so this ratio has a nonzero divisor there.
            BPBar.ValueRate = (float)bp / bpMax;
        }

        Initialized = true;
    }
    private bool UpdateInit()
    {
        if (masterDataManager.Instance == null)
        {
            return false;
        }
        if (masterDataManager.Instance.UserStatus == null) {
            return false;
        }
        if (masterDataManager.Instance.UserStatus.playerInfo == null) {
            return false;
        }

        var userStatusData = masterDataManager.Instance.UserStatus.playerInfo;

        UnitRecoverySeconds = masterDataManager.Instance.BpUnitRecoverySeconds;
        bpMax = userStatusData.bpMax;
        bp = userStatusData.Bp;
        FullRecoveryTime = userStatusData.BpRecoveryTime;

        LogHelper.Log("BPBar.OnEnable() bp=" + bp + " fullRecovery=" + FullRecoveryTime);

        if (BPBar)
        {
            BPBar.ValueMax = bpMax;
            BPBar.Value = bp;
        }
        return true;
    }

    // TimelineBack 等でこのスクリプトを使ったオブジェクトをキャッシュしたまま表示する際は、
    // OnEnable() ではなく、再度初期化したいタイミングで ReRead() を読んでください。
    public void ReRead()
    {
        UpdateInit();
    }
    
    void Update()
    {
        // Managerの情報がなかった場合対策
        if (!Initialized
             && masterDataManager.Instance.UserStatus != null
             && masterDataManager.Instance.UserStatus.playerInfo != null
             && masterDataManager.Instance.UserStatus.playerInfo.bpMax > 0)
        {
            Init();
        }

        // Before any data loads, both fields are 0, so this branch also reports full BP and hides
        // the timer.
        if (bp == bpMax) {
            masterDataManager.Instance.IsFullBpLife = true;
            if (timeRoot != null) {
                timeRoot.SetActive(false);
            }
            return;
        }
        masterDataManager.Instance.IsFullBpLife = false;

        if (timeRoot != null) {
            timeRoot.SetActive(true);
        }

        // allways check recovery time.
        if (FullRecoveryTime < DateTime.Now)
        {
            return;
        }

        // Whole seconds left, truncated by integer division: 95.7 s becomes 95.
        int remainToFullRecovery = Convert.ToInt32((FullRecoveryTime.Ticks - DateTime.Now.Ticks) / TimeSpan.TicksPerSecond);
        if (remainToFullRecovery < 0)
        {
            remainToFullRecovery = 0;
        }
        // Seconds until the next point: with a 30 s unit, 95 % 30 = 5.
        var remainTimeToRecovery = remainToFullRecovery % UnitRecoverySeconds;

        // display.
        if (DisplayingRemainTime != remainTimeToRecovery ||
             DisplayingRemainTimeToFullRecovery != remainToFullRecovery) {
            DisplayingRemainTime = remainTimeToRecovery;
            DisplayingRemainTimeToFullRecovery = remainToFullRecovery;
            SetLabel();
            if (BpChangeCallback != null) {
                BpChangeCallback();
            }
        }

        // Each started unit of remaining time counts as one missing point. With bpMax 10 and 95 s
        // left, bp is 10 - ceil(3.17) = 6; at 0 s, bp reaches bpMax.
        int newBp = bpMax - (int)Mathf.Ceil((float)remainToFullRecovery / UnitRecoverySeconds);

        if (newBp > bpMax)
        {
            newBp = bpMax;
        }

        if (this.bp != newBp)
        {
            this.bp = newBp;
            if(BPBar)
            {
                BPBar.Value = this.bp;
                BPBar.ValueMax = this.bpMax;
            }

            LogHelper.Log("BPBar.Update() bp=" + bp + " fullRecovery=" + FullRecoveryTime);
        }
    }

    private void SetLabel() {
        // ラベル
        if (LabelRemainTimeToNextRecovery)
        {
            // Seconds are packed into a DateTime so the format string applies. Hours wrap at 24,
            // and with "mm:ss" only minutes and seconds show, so 3725 s displays as "02:05".
            DateTime dateTime = new DateTime(2000, 1, 1, (DisplayingRemainTime / 3600) % 24, (DisplayingRemainTime / 60) % 60, DisplayingRemainTime % 60);
            LabelRemainTimeToNextRecovery.text = dateTime.ToString(format);
        }

        // ラベル
        if (LabelRemainTimeToFullRecovery)
        {
            DateTime dateTime = new DateTime(2000, 1, 1, (DisplayingRemainTimeToFullRecovery / 3600) % 24, (DisplayingRemainTimeToFullRecovery / 60) % 60, DisplayingRemainTimeToFullRecovery % 60);
            LabelRemainTimeToFullRecovery.text = dateTime.ToString(format);
        }
    }

    private void OnApplicationPause(bool pauseStatus)
    {
        // ポーズ解除(true to false)での処理
        if(pauseStatus == false)
        {
            this.ReRead();
        }
    }

}
