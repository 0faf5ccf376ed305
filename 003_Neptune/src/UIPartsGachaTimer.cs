/*
 * Keeps a list of named deadlines, counts each one down against the device clock, and reports each
 * one reaching zero through callback. AddEndTime turns a pair of date strings into a tick-based
 * remaining time. AddRemineTime stores that time along with a matching seconds entry in
 * displayTimer, and GetRemineTime finds entries by label for callers. SetLabel draws the remaining
 * time only for the entry named by condition, and moves toggleTimer's index when the day count
 * runs out.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ガシャステート
/// </summary>
public class UIPartsGachaTimer : MonoBehaviour {

    /// <summary>
    /// Receives the label of the deadline that reached zero.
    /// </summary>
    public delegate void onComplete(string msg);
    /// <summary>
    /// The only label SetLabel draws. It is overwritten with the single entry's label whenever
    /// exactly one entry exists.
    /// </summary>
    [SerializeField]
    private string condition=string.Empty;
    [SerializeField]
    private UICompositeToggle toggleTimer;
    [SerializeField]
    public UILabel labelRemainTime;//残り時間/終了時間

    [SerializeField]
    public UILabel labelRemainDays;//残り日数/終了日

    /// <summary>
    /// ガシャステートの存在する状態タイプ
    /// </summary>
    public enum  VIEW_TYPE
    {
        /// <summary>
        /// 終了日時
        /// </summary>
        ENDTIME,
        /// <summary>
        /// 残り日数
        /// </summary>
        ONLY_DAY
    }

    /// <summary>
    /// remainTime, endTime and calcEndTime are in ticks of 100 ns. index points into displayTimer.
    /// </summary>
    public class TimeInfo
    {
        public int index;
        public string label;
        public long remainTime;
        public long endTime;
        public long calcEndTime;
    }

    public UIPartsGachaTimer.VIEW_TYPE viewType;
    public onComplete callback;

    private List<TimeInfo> timer = new List<TimeInfo>();
    /// <summary>
    /// Remaining seconds for each entry, found by dividing ticks by 10,000,000. ClearRemineTime
    /// leaves this list in place, so entries added later get indexes after the old ones.
    /// </summary>
    public List<long> displayTimer = new List<long>();

    [SerializeField]
    private long debugTime;

    /// <summary>
    /// Entries already at zero are skipped, so each entry calls callback once, on the frame its
    /// remaining time is clamped to zero. For example, 1.5 s left when the clock passes calcEndTime
    /// gives remain = 0 and fires the label.
    /// </summary>
    void Update()
    {
        long ticks = DateTime.Now.Ticks;
        foreach (TimeInfo info in timer)
        {
            if (info.remainTime <= 0)
            {
                continue;
            }
            long remain = info.calcEndTime - DateTime.Now.Ticks;
        
            if (remain < 0)
            {
                remain = 0;
            }

            if (info.remainTime != remain)
            {
                info.remainTime = remain;
                displayTimer[info.index] = (remain/(10000000));
                SetLabel(info.label, info.endTime, info.remainTime);

                if (remain == 0)
                {
                    callback(info.label);
                }
                
            }
        }
    }

    public TimeInfo GetRemineTime( string label )
    {
        return timer.Find(x => x.label == label );
    }
        public void AddRemineTime(string label, long endTime , long remainderTime )
        {
            TimeInfo info = new TimeInfo();
            info.label = label;
            info.remainTime = remainderTime;
            info.endTime = info.calcEndTime = endTime;
            timer.Add( info );
            info.index = displayTimer.Count;
            displayTimer.Add(info.remainTime / (10000000));
        }

        /// <summary>
        /// One second is added, so a target equal to the current time still counts down for a
        /// second before firing.
        /// </summary>
        public void AddEndTime(string label, string targetTime , string nowTime)
        {
            DateTime now = DateTime.Parse(nowTime);
            DateTime target = DateTime.Parse(targetTime);
            TimeSpan span = target - now;
            span = span.Add(new TimeSpan(0, 0, 1));
            long remainTimeTicks = span.Ticks;
            // A target more than a second in the past is stored as 0, so Update never fires a
            // callback for it.
            AddRemineTime(label, target.Ticks, ( remainTimeTicks < 0 ) ? 0 : remainTimeTicks );

        }

    public void ClearRemineTime()
    {
        timer.Clear();
    }
    /// <summary>
    /// The hours text counts days as 24 hours each, modulo 100. Once whole days reach zero and the
    /// two labels differ, the toggle index steps down once and labelRemainDays is dropped, so later
    /// frames skip the day text.
    /// </summary>
    protected void SetLabel(string label, long endTime, long remainTime)
    {
        if (timer.Count == 1)
        {
            condition = timer[0].label;
        }

        if (!condition.Equals(label))
        {
            return;
        }
        if(toggleTimer == null)
        {
            return;
        }

        int index = toggleTimer.indexValue;
        //TimeSpanは時間の間隔
        //＝daysを取れば「日」を取れる
        TimeSpan state = new TimeSpan(remainTime);
        if (labelRemainTime != null)
        {
            int value = state.Days*24 + state.Hours;
            labelRemainTime.text = string.Format("[fff600]{0:00}:{1:00}:{2:00}[-]", (value%100),state.Minutes , state.Seconds);
            
        }

        if (labelRemainDays != null)
        {
            int value = state.Days;
            if ( value > 0 )
            {
                if (viewType == VIEW_TYPE.ENDTIME )
                {
                    DateTime endDate = new DateTime(endTime);
                    labelRemainDays.text = string.Format( "[fff600]{0}/{1} {2:00}:{3:00}[-]", endDate.Month, endDate.Day, endDate.Hour, endDate.Minute);
                }
                else
                {
                    //取得した日が30.2の際は31日と表示する（＋１）
                    double fuzuki = state.TotalDays;
                    if (fuzuki % 1 > 0)
                    { 
                        value++;
                    }
                    labelRemainDays.text = string.Format("[fff600]{0}[-]", value);
                }
            }
            else
            {
                if(labelRemainTime != labelRemainDays)
                {
                    index--;
                    labelRemainDays= null;
                }
            }
        }

        if( index != toggleTimer.indexValue)
        {
            toggleTimer.SetIndexValue(index);
        }
    }
    /// <summary>
    /// Shifts every entry's absolute end by debugTime seconds. remainTime follows on the next
    /// Update.
    /// </summary>
    [ContextMenu("時間を変更します")]
    public void DebugTime()
    {
        foreach (TimeInfo info in timer)
        {
            long oldEndtime = info.calcEndTime;
            
            info.calcEndTime += (debugTime*(10000000));
        }
    }

}
