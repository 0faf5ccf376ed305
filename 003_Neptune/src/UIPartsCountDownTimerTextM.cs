/*
 * The same per-frame countdown as UIPartsCountDownTimer, but it writes to TextMeshPro objects,
 * keeps no between-time value, and has a private label setter. End ticks set by SetRemineTime or
 * SetEndTime are compared with the clock in Update. Text is redrawn only when the whole-second
 * count changes, and both callbacks fire once at zero, or on the first frame when no end time was
 * set.
 */
using System;
using UnityEngine;
using TMPro;

public class UIPartsCountDownTimerTextM : MonoBehaviour
{
    [SerializeField]
    private TextMeshPro textM_RemainTime;
    [SerializeField]
    private TextMeshPro textM_RemainDays;

    //カウントダウン終了通知コールバック（SetRemineTimeしていなかった場合でもコール）
    public Action CountdownFinishCallback;

    //カウントダウンあと何秒（指定した値より小さくなった時）を通知するコールバック
    public int RemainTimeCallbackStart;
    public Action<int> RemainTimeCallback;

    //表示文字列フォーマット
    [SerializeField]
    private string format = "mm:ss";
    [SerializeField]
    private string daysFormat = "{0:D}日";

    /// <summary>
    /// Ticks of the end moment; 0 means unset and triggers the finish callbacks on the next Update.
    /// </summary>
    private long endTime = 0;
    private int displayingRemainTime = 0;

    public void SetRemineTime(int reminderTime)
    {
        if (reminderTime > 0)
        {
            this.endTime = DateTime.Now.Ticks + (reminderTime * 10000000L);
        }
    }

    public void SetEndTime(DateTime time)
    {
        if (time > DateTime.Now)
        {
            // One second is added because the remaining count truncates, so zero lands at the
            // given time; times not in the future are ignored.
            endTime = time.AddSeconds(1).Ticks;
        }
    }

    void Update()
    {
        // Each callback is cleared before it is invoked, so it runs only once.
        if (endTime <= 0)
        {
            if (CountdownFinishCallback != null)
            {
                var func = CountdownFinishCallback;
                CountdownFinishCallback = null;
                func();
            }
            if (RemainTimeCallback != null)
            {
                var func = RemainTimeCallback;
                RemainTimeCallback = null;
                func(0);
            }
            return;
        }

        // Dividing by 10,000,000 ticks per second and truncating gives whole seconds left; a
        // passed end time would be negative, so it is clamped to zero.
        int remain = System.Convert.ToInt32((endTime - DateTime.Now.Ticks) / 10000000L);
        if (remain < 0)
        {
            remain = 0;
        }

        if (displayingRemainTime != remain)
        {
            displayingRemainTime = remain;
            SetLabel();
            if (remain == 0)
            {
                if (CountdownFinishCallback != null)
                {
                    var func = CountdownFinishCallback;
                    CountdownFinishCallback = null;
                    func();
                }
                if (RemainTimeCallback != null)
                {
                    var func = RemainTimeCallback;
                    RemainTimeCallback = null;
                    func(0);
                }
            }
            else if (remain <= RemainTimeCallbackStart && RemainTimeCallback != null)
            {
                RemainTimeCallback(remain);
            }
        }
    }

    //  表示する文字列をセットする
    private void SetLabel()
    {
        if (textM_RemainTime)
        {
            // Hours are taken modulo 24, leaving whole days to the days text: 86461 seconds gives
            // 1 day and 00:01:01.
            DateTime date = new DateTime(2000, 1, 1, (displayingRemainTime / 3600) % 24, (displayingRemainTime / 60) % 60, displayingRemainTime % 60);
            textM_RemainTime.SetText(date.ToString(format), 0f);
        }

        if (textM_RemainDays)
        {
            int days = displayingRemainTime / 86400;

            if (days > 0)
            {
                textM_RemainDays.SetText(string.Format(daysFormat, days), 0f);
            }
            else if (this.textM_RemainTime != this.textM_RemainDays)
            {
                textM_RemainDays.gameObject.SetActive(false);
            }
        }
    }

    public void SetTimeLabelDirect(string label)
    {
        if (textM_RemainTime)
        {
            textM_RemainTime.SetText(label, 0f);
        }
    }
}
