/*
 * Describes one subjugation event: its event window as strings, the current subjugation bonus data
 * and a list of timed rounds. The computed properties scan battleTimeList on every read and
 * compare each round's StartTime and EndTime with the clock, so their results change as time
 * passes without new data. A null battleTimeList is treated as having no rounds.
 */
using System;
using System.Collections.Generic;

public class uGuildSubjugationEventData : APIResponseBase
{
    public int subjugationEventId;
    public string eventName;                        // ギルドバトル
    public int groupId;                             // 1 予選グループと同じ対戦日時
    public string selectionStart;
    public string selectionEnd;
    public string startTime;
    public string endTime;

    public uGuildSubjugationData subjugationData;   // 制圧中の防衛ボーナス情報
    public List<uGuildSubjugationRound> battleTimeList;

    /// <summary>
    /// Earliest start among rounds that have not started yet, or now when there are none.
    /// </summary>
    public DateTime BattleStartTime
    {
        get
        {
            DateTime _dateTime = DateTime.Now;
            // _isInit lets the first future round win even though it is later than the now-based
            // starting value. After that, only earlier future starts replace it. Example: future
            // starts at +10 and +5 minutes give +5.
            bool _isInit = true;

            if (battleTimeList != null)
            {
                foreach (uGuildSubjugationRound _time in battleTimeList)
                {
                    if (_time.StartTime > DateTime.Now)
                    {
                        if (_time.StartTime < _dateTime || _isInit)
                        {
                            _dateTime = _time.StartTime;
                            _isInit = false;
                        }
                    }
                }
            }
            return _dateTime;
        }
    }

    public DateTime BattleEndTime
    {
        get
        {
            // This is the same scan over EndTime: it gives the earliest end still in the future,
            // or now when every round has ended.
            DateTime _dateTime = DateTime.Now;
            bool _isInit = true;

            if (battleTimeList != null)
            {
                foreach (uGuildSubjugationRound _time in battleTimeList)
                {
                    if (_time.EndTime > DateTime.Now)
                    {
                        if (_time.EndTime < _dateTime || _isInit)
                        {
                            _dateTime = _time.EndTime;
                            _isInit = false;
                        }
                    }
                }
            }
            return _dateTime;
        }
    }

    public bool IsOpen
    {
        get
        {
            if (battleTimeList == null)
            {
                return false;
            }
            foreach (uGuildSubjugationRound _time in battleTimeList)
            {
                if (_time.IsOpen)
                {
                    return true;
                }
            }
            return false;
        }
    }

    public int CurrentSubjugationId
    {
        get
        {
            // Returns 0 whenever subjugationData is null, even if a round is open. Otherwise a
            // positive stored id wins over the first open round in list order.
            if (subjugationData == null)
            {
                return 0;
            }
            if (subjugationData.subjugationId > 0)
            {
                return subjugationData.subjugationId;
            }

            if (battleTimeList != null)
            {
                foreach (uGuildSubjugationRound _time in battleTimeList)
                {
                    if (_time.IsOpen)
                    {
                        return _time.subjugationId;
                    }
                }
            }
            return 0;

        }
    }
}
