/*
 * Counts down whole seconds to an end moment kept as DateTime ticks, rechecked every frame. The
 * labels are redrawn only when the whole-second count changes. When it reaches zero, the finish
 * callback and RemainTimeCallback(0) fire once. Because an unset end time is 0, both also fire on
 * the first Update if neither SetRemineTime nor SetEndTime has been called. Each callback is
 * cleared before it is invoked.
 */
using System;
using UnityEngine;

public class UIPartsCountDownTimer : MonoBehaviour
{
    [SerializeField]
    protected UILabel labelRemainTime;
    [SerializeField]
    protected UILabel labelRemainDays;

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
    /// Ticks of the end moment; 0 means no end time has been set.
    /// </summary>
    private long endTime = 0;
    protected int displayingRemainTime = 0;
    /// <summary>
    /// Whole seconds from now to the end, computed by SetEndTime; it stays 1 if only SetRemineTime
    /// is used.
    /// </summary>
    private int bitweenTime = 1;

    public int GetBitweenTime() {
        return this.bitweenTime;
    }

    [ContextMenu("to10sec")]
    public void SetRemineTimeTo10sec()
    {
        // 待ち時間は秒単位なので、tickで考えるのは解りづらく時間短縮の時にミスを誘発するかもしれないので秒単位で指定してください。
        this.SetRemineTime(10);
    }

    public void SetRemineTime(int reminderTime) {
        if(reminderTime > 0) { 
            // One second is 10,000,000 ticks, so 10 adds 100,000,000 ticks; zero or negative input
            // leaves the end time unchanged.
            this.endTime = DateTime.Now.Ticks + (reminderTime* 10000000L);
        }
    }

    public void SetEndTime(DateTime time)
    {
        if (time > DateTime.Now)
        {
            // The extra second makes zero appear just after the given time rather than one second
            // before it, because the remaining-seconds count truncates. A time that is not in the
            // future is ignored.
            this.endTime = time.AddSeconds(1).Ticks;
            this.bitweenTime = System.Convert.ToInt32((this.endTime - DateTime.Now.Ticks) / 10000000L);
        }
    }

    void Update()
    {
        if(endTime <= 0) {
            if(CountdownFinishCallback != null) {
                // Taking and clearing the field before invoking it lets the callback assign a new
                // one without the old one running again.
                var func = CountdownFinishCallback;
                CountdownFinishCallback = null;
                func();
            }
            if(RemainTimeCallback != null) {
                var func = RemainTimeCallback;
                RemainTimeCallback = null;
                func(0);
            }
            return;
        }

        // Integer division truncates, so 4.9 seconds left shows as 4.
        int remain = System.Convert.ToInt32((endTime - DateTime.Now.Ticks) / 10000000L);
        if(remain < 0) {
            remain = 0;
        }

        if(displayingRemainTime != remain) {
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
            else if(remain <= RemainTimeCallbackStart && RemainTimeCallback != null) {
                RemainTimeCallback(remain);
            }
        }
    }

    virtual protected void SetLabel()
    {
        if (labelRemainTime)
        {
            // Hours wrap at 24 and whole days go to the days label. Example: 90061 seconds gives 1
            // day and 01:01:01.
            DateTime date = new DateTime(2000, 1, 1, (displayingRemainTime / 3600) % 24, (displayingRemainTime / 60) % 60, displayingRemainTime % 60);
            labelRemainTime.text = date.ToString(format);
        }

        if (labelRemainDays)
        {
            int days = displayingRemainTime / 86400;

            if (days > 0)
            {
                labelRemainDays.text = string.Format(daysFormat, days);
            }
            else if (this.labelRemainTime != this.labelRemainDays)
            {
                labelRemainDays.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// The next change of the second count overwrites this text through SetLabel.
    /// </summary>
    public void SetTimeLabelDirect(string label) {
        if (labelRemainTime) {
            labelRemainTime.text = label;
        }
    }
}
