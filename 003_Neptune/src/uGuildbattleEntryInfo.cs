/*
 * Holds the user's guild battle entry response and works out where the team stands in the day's
 * battle cycle, using this data and state kept in masterDataManager. PostProc registers the
 * instance and notifies GuildBattleManager. GbSequence is the core. It combines guildbattleData's
 * time window, the first two battleHopeEntryList entries (called slots below), today's history and
 * LastMatchingTime, and several other properties branch on its result. LastMatchingTime is
 * computed once and cached until UpdateInstance asks for a reload. UpdateInstance also rebuilds
 * the six-day qualifying result table. Every time-based property reads DateTime.Now, so results
 * change between calls.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class uGuildbattleEntryInfo : APIResponseBase
{
    public int todayUserBattleCnt;
    public int newGuildbattleResult;
    /// <summary>
    /// This is the raw server value; GuildbattleStatus gives the status the rest of the class uses.
    /// </summary>
    public GB_STATUS guildbattleStatus;
    public uGuildbattleData guildbattleData;
    public List<uGuildbattleData> guildbattleTodayHistory;
    public List<uGuildSelectionHistoryDay> selectionBattleHistory;
    public uGuildSelectionData selectionEventData;
    public uGuildSubjugationEventData subjugationEventData;
    /// <summary>
    /// UpdateInstance builds this from selectionBattleHistory, a field that differs only in letter
    /// case. It holds one entry per qualifying day, indexed by day number minus one.
    /// </summary>
    public List<SelectionDayResult> SelectionBattleHistory;

    public enum GB_STATUS
    {
        [RsEnumAlias("開催前")] UNOPEN = -1,
        [RsEnumAlias("ギルドバトル")] NORMAL_GVG = 1,
        [RsEnumAlias("グランプリ")] GRANDPRIX = 2,
    }

    public enum GB_SEQUENCE
    {
        NO_ENTRY = 0,
        /// <summary>
        /// The remaining members take the values 1 to 6 implicitly, so inserting a member renumbers
        /// those after it.
        /// </summary>
        BEFORE_MATCHING,
        DURING_MATCHING,
        AFTER_MATHING,
        IN_PROCESS,
        AFTER_BATTLE,
        TODAY_END,
    }

    public enum SELECTION_RESULT
    {
        None = 0,
        Win = 1,
        Lose = 2,
        Draw = 3,
    }

    public class SelectionDayResult
    {
        public DateTime date;
        public SELECTION_RESULT Result1st;
        public SELECTION_RESULT Result2nd;

        /// <summary>
        /// Both results default to None, so a day without recorded rounds shows no result.
        /// </summary>
        public SelectionDayResult(DateTime date, SELECTION_RESULT Result1st = SELECTION_RESULT.None, SELECTION_RESULT Result2nd = SELECTION_RESULT.None)
        {
            this.date = date;
            this.Result1st = Result1st;
            this.Result2nd = Result2nd;
        }

    }
    

    public override void PostProc(string activityId){
        // The instance is registered in masterDataManager before GuildBattleManager is told of the
        // update, so the new data is already in place when the notification is made.
        masterDataManager.Instance.UserGuildbattleEntryInfo = this;

        GuildBattleManager.Instance.UpdatedExternal();
    }

    public GB_STATUS GuildbattleStatus
    {
        get
        {
            // 開催前
            if (guildbattleStatus == GB_STATUS.UNOPEN)
            {
                return  GB_STATUS.UNOPEN;
            }
            // Any raw value other than UNOPEN, including GRANDPRIX from the server, is replaced
            // using masterDataManager's grand prix info. The result is GRANDPRIX while
            // UserGrandPrixBaseInfo exists and is InGrandPrix, and NORMAL_GVG otherwise.
            if (masterDataManager.Instance.UserGrandPrixBaseInfo != null &&
                masterDataManager.Instance.UserGrandPrixBaseInfo.InGrandPrix)
            {
                return GB_STATUS.GRANDPRIX;
            }
            else
            {
                return GB_STATUS.NORMAL_GVG;
            }
        }
    }

    public int ReminederTimeStart
    {
        get 
        {

            // Both active statuses dereference guildbattleData without a check, so it must be
            // non-null whenever the status is not UNOPEN. UNOPEN yields 0.
            switch (GuildbattleStatus)
            {
                case GB_STATUS.NORMAL_GVG:
                case GB_STATUS.GRANDPRIX:
                    return guildbattleData.ReminederTimeStart;

            }

            return 0;
        }
    }

    public int ReminederTimeEnd
    {
        get
        {
            switch (GuildbattleStatus)
            {
                case GB_STATUS.NORMAL_GVG:
                case GB_STATUS.GRANDPRIX:
                    return guildbattleData.ReminederTimeEnd;

            }

            return 0;
        }
    }

    public bool CanChangeBattleTime
    {
        get
        {
            // GbSequence is evaluated once per comparison, so this reads the clock and master data
            // up to twice.
            if (GbSequence == GB_SEQUENCE.BEFORE_MATCHING)
                return true;
            else if (GbSequence == GB_SEQUENCE.NO_ENTRY)
                return true;

            return false;
        }
    }

    /// <summary>
    /// Starts true so the first LastMatchingTime read computes the value. UpdateInstance sets it
    /// again to force a recompute.
    /// </summary>
    private bool m_isReloadLastTime = true;
    /// <summary>
    /// Holds the cached result of LastMatchingTime; it has no meaning until the first read computes
    /// it.
    /// </summary>
    private DateTime m_lastMatchingTime = new DateTime();

    public GB_SEQUENCE GbSequence
    {
        get
        {
            // A match that has not yet ended decides the state alone: IN_PROCESS while its window
            // is open, and AFTER_MATHING while it is still waiting to start.
            if (guildbattleData != null && guildbattleData.IsValid)
            {
                if (guildbattleData.IsOpen)
                {
                    return GB_SEQUENCE.IN_PROCESS;
                }
                else
                {
                    return GB_SEQUENCE.AFTER_MATHING;
                }
            }
            else
            {
                // Without team info, or without at least one chosen slot, there is nothing to
                // schedule, so the team counts as not entered.
                if (masterDataManager.Instance.UserTeamInfoSimple == null)
                {
                    return GB_SEQUENCE.NO_ENTRY;
                }
                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList == null)
                {
                    return GB_SEQUENCE.NO_ENTRY;
                }
                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count == 0)
                {
                    return GB_SEQUENCE.NO_ENTRY;
                }
                // A missing second slot counts as not chosen. A time of 0 means that slot is not chosen.
                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime < 1 && (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count < 2 || masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime < 1))
                {
                    return GB_SEQUENCE.NO_ENTRY;
                }

                // Once the day's last matching time has passed, or before 5 a.m., the day is over.
                // The result is TODAY_END if a second slot was chosen, and NO_ENTRY otherwise.
                // Example: a last matching time of 21:45 read at 22:00 gives a span of 15 minutes,
                // which is positive.
                TimeSpan _span = DateTime.Now - LastMatchingTime;
                if (_span.TotalMinutes > 0 || DateTime.Now.Hour < 5)
                {
                    if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count < 2 || masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime < 1)
                    {
                        return GB_SEQUENCE.NO_ENTRY;
                    }
                    return GB_SEQUENCE.TODAY_END;
                }
                
                // Two or more battles already fought today also end the day.
                if (guildbattleTodayHistory != null && guildbattleTodayHistory.Count >= 2)
                {
                    return GB_SEQUENCE.TODAY_END;
                }

                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null)
                {
                    if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0)
                    {
                        // hopeStartTime is the key passed to GetGuildbattleTimeData. The returned
                        // StartTime string is read with Parse, which throws on a bad format.
                        int _1stScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
                        GuildbattleTimeData _1guildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_1stScheduled);

                        if (_1guildbattleTimeData != null)
                        {
                            DateTime _1stDateTime = System.DateTime.Parse(_1guildbattleTimeData.StartTime);
                            TimeSpan _stSpan = _1stDateTime - DateTime.Now;
                            // The matching window runs from 30 minutes before the slot start down
                            // to matchingEnd minutes before it. Example: with matchingEnd 15 and a
                            // start 20 minutes away, 15 ≤ 20 < 30 holds, so with no valid match
                            // the state is DURING_MATCHING.
                            if (_stSpan.TotalMinutes >= masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd && _stSpan.TotalMinutes < 30)
                            {
                                // ２０分前だけど、マッチングされてないときはマッチング中
                                if (guildbattleData == null || !guildbattleData.IsValid)
                                {
                                    return GB_SEQUENCE.DURING_MATCHING;
                                }
                            }
                            else if (_stSpan.TotalMinutes > 0 && _stSpan.TotalMinutes < masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd)
                            {
                            }
                        }
                    }


                    // The second slot repeats the same window test. In addition, while more than
                    // zero but fewer than matchingEnd minutes remain before its start, the day
                    // counts as TODAY_END.
                    if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0)
                    {
                        int _2ndScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;

                        GuildbattleTimeData _2guildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_2ndScheduled);
                        if (_2guildbattleTimeData != null)
                        {
                            DateTime _2ndDateTime = System.DateTime.Parse(_2guildbattleTimeData.StartTime);
                            TimeSpan _ndSpan = _2ndDateTime - DateTime.Now;
                            if (_ndSpan.TotalMinutes >= masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd && _ndSpan.TotalMinutes < 30)
                            {
                                // ２０分前だけど、マッチングされてないときはマッチング中
                                if (guildbattleData == null || !guildbattleData.IsValid)
                                {
                                    return GB_SEQUENCE.DURING_MATCHING;
                                }
                            }
                            else if (_ndSpan.TotalMinutes > 0 && _ndSpan.TotalMinutes < masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd)
                            {
                                return GB_SEQUENCE.TODAY_END;
                            }
                        }
                    }
                }

                // With no valid match left, guildbattleData's status code decides. Status 3 means
                // AFTER_BATTLE outright, and status 2 does so only once BattleEndTime has passed.
                if (guildbattleData != null)
                {
                    if (guildbattleData.status == 3)
                    {
                        return GB_SEQUENCE.AFTER_BATTLE;
                    }
                    else if (guildbattleData.status == 2)
                    {
                        TimeSpan _span_end = guildbattleData.BattleEndTime - DateTime.Now;
                        if (_span_end.TotalMinutes <= 0)
                        {
                            return GB_SEQUENCE.AFTER_BATTLE;
                        }
                    }
                }

                // This is reached, for example, when no match data exists and every chosen slot is
                // more than 30 minutes away, before the last matching time.
                return GB_SEQUENCE.BEFORE_MATCHING;
            }
        }
    }

    /// <summary>
    /// True while either slot's start, moved earlier by matchingEnd minutes, is still in the
    /// future, that is, while matching for that slot has not closed.
    /// </summary>
    public bool IsScheduledBattleStartTime{
        get{
            // A slot that is not chosen stays 0, and that 0 is still passed to
            // GetGuildbattleTimeData.
            int _1stScheduled = 0;
            int _2ndScheduled = 0;

            DateTime _now = DateTime.Now;

            if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null)
            {
                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0)
                {
                    _1stScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
                }

                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0)
                {
                    _2ndScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;
                }
            }

            int _offset = masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd * -1;
            GuildbattleTimeData _scGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_1stScheduled);
            // When the lookup gives null, the slot time falls back to now. After the matchingEnd
            // shift it then lies in the past for any positive matchingEnd, so the slot does not
            // count.
            DateTime _1stDt = _now;

            if (_scGuildbattleTimeData != null)
            {
                _1stDt = System.DateTime.Parse(_scGuildbattleTimeData.StartTime);
            }
            LogHelper.Log("dev_log !!!!! _1stTime : " + _1stDt);

            // Example: matchingEnd 15, a first slot at 20:00 and a current time of 19:50 give
            // 19:45 − 19:50 = −5 minutes, so this slot no longer counts.
            TimeSpan _ts1st = _1stDt.AddMinutes(_offset) - _now;

            GuildbattleTimeData _2ndGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_2ndScheduled);
            DateTime _2ndDt = _now;

            if (_2ndGuildbattleTimeData != null)
            {
                _2ndDt = System.DateTime.Parse(_2ndGuildbattleTimeData.StartTime);
            }
            LogHelper.Log("dev_log !!!!! _2ndTime : " + _2ndDt);

            TimeSpan _ts2nd = _2ndDt.AddMinutes(_offset) - _now;

            if (_ts1st.TotalMinutes > 0)
            {
                return true;
            }

            if (_ts2nd.TotalMinutes > 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Applies the same test as IsScheduledBattleStartTime, but returns the unshifted start of the
    /// first slot that passes.
    /// </summary>
    public DateTime ScheduledBattleStartTime
    {
        get
        {
            int _1stScheduled = 0;
            int _2ndScheduled = 0;

            DateTime _now = DateTime.Now;

            if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null)
            {
                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0)
                {
                    _1stScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
                }

                if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0)
                {
                    _2ndScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;
                }
            }

            int _offset = masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd * -1;

            GuildbattleTimeData _scGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_1stScheduled);
            DateTime _1stDt = _now;

            if (_scGuildbattleTimeData != null)
            {
                _1stDt = System.DateTime.Parse(_scGuildbattleTimeData.StartTime);
            }
            LogHelper.Log("dev_log !!!!! _1stTime : " + _1stDt);

            TimeSpan _ts1st = _1stDt.AddMinutes(_offset) - _now;

            GuildbattleTimeData _2ndGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_2ndScheduled);
            DateTime _2ndDt = _now;

            if (_2ndGuildbattleTimeData != null)
            {
                _2ndDt = System.DateTime.Parse(_2ndGuildbattleTimeData.StartTime);
            }
            LogHelper.Log("dev_log !!!!! _2ndTime : " + _2ndDt);

            TimeSpan _ts2nd = _2ndDt.AddMinutes(_offset) - _now;

            if (_ts1st.TotalMinutes > 0)
            {
                return _1stDt;
            }

            if (_ts2nd.TotalMinutes > 0)
            {
                return _2ndDt;
            }

            // When neither slot passes, this returns the first slot's start one day later, or now
            // plus one day if its time data was not found.
            return _1stDt.AddDays(1);
        }
    }

    public bool CanJoinSubjugation
    {
        get
        {
            // Requires qualifying data with a non-zero guildbattlePoint, so a negative point value
            // also passes.
            if (selectionEventData == null)
            {
                return false;
            }

            if (selectionEventData.guildbattlePoint == 0)
            {
                // 予選のポイントが0
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Equivalent to guildbattleData being non-null with IsValid true, that is, a match that has
    /// not yet ended.
    /// </summary>
    public bool ExistsMathingInfo
    {
        get
        {
            if (guildbattleData == null)
            {
                return false;
            }

            if (!guildbattleData.IsValid)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Match to show for the first battle slot. Today's history comes first: with one item it is
    /// that item, and with two or more it is index 1, which suggests history is ordered newest
    /// first. A null history is treated as empty.
    /// </summary>
    public uGuildbattleData FirstBattleGuildData
    {
        get
        {

            int _1stScheduled = 0;

            bool _isSchduled = false;

            DateTime _now = DateTime.Now;

            // Only the first slot is considered here; a slot that is not chosen leaves the key at
            // 0.
            if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 0 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime > 0)
            {
                _1stScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[0].hopeStartTime;
            }

            GuildbattleTimeData _scGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_1stScheduled);


            DateTime _1stDt = _now;
            DateTime _1edDt = _now;
            if (_scGuildbattleTimeData != null)
            {
                _1stDt = DateTime.Parse(_scGuildbattleTimeData.StartTime);
                _1edDt = DateTime.Parse(_scGuildbattleTimeData.EndTime);
            }

            // After the start is moved 30 minutes earlier, a negative _span means the time is 30
            // minutes or less before the slot start, or later. A positive _end_span means the slot
            // has not ended.
            _1stDt = _1stDt.AddMinutes(-30);

            TimeSpan _span = _1stDt - _now;
            TimeSpan _end_span = _1edDt - _now;

            if (guildbattleTodayHistory != null && guildbattleTodayHistory.Count == 1)
            {
                return guildbattleTodayHistory[0];
            }
            else if (guildbattleTodayHistory != null && guildbattleTodayHistory.Count > 1)
            {
                return guildbattleTodayHistory[1];
            }
            else
            {
                // The fallback at the end can return the earlier match only when there is no
                // history today.
                _isSchduled = true;
            }

            // AFTER_MATHING and IN_PROCESS come only from GbSequence's first branch, so
            // guildbattleData is non-null in those cases.
            switch (GbSequence)
            {
                case GB_SEQUENCE.AFTER_MATHING:
                case GB_SEQUENCE.IN_PROCESS:

                    // The match is shown from 30 minutes before the first slot until that slot
                    // ends. When the hope list exists and no second slot is chosen, it is shown at
                    // any time. Otherwise control breaks to the fallback.
                    if (_span.TotalMinutes < 0 && _end_span.TotalMinutes > 0)
                    {
                        return guildbattleData;
                    }
                    else if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null)
                    {
                        if (!(masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0))
                        {
                            return guildbattleData;
                        }
                    }

                    break;

                case GB_SEQUENCE.AFTER_BATTLE:

                    // The hour check needs opponent data; without it the match is returned
                    // unchecked.
                    if (guildbattleData != null && guildbattleData.teamData != null)
                    {
                        _1stDt = _now;
                        if (_scGuildbattleTimeData != null)
                        {
                            _1stDt = System.DateTime.Parse(_scGuildbattleTimeData.StartTime);
                        }

                        DateTime _guildbattleStart = _now;
                        // A failed parse leaves _guildbattleStart as DateTime.MinValue, not now.
                        DateTime.TryParse(guildbattleData.guildbattleStart, out _guildbattleStart);

                        // TimeSpan.Hours is only the hours component, from −23 to 23, and ignores
                        // whole days. Example: a first slot at 20:00 and a match starting at 22:30
                        // give −2:30, so Hours is −2 and null is returned. A 30-minute gap gives
                        // Hours 0, and the match is returned.
                        TimeSpan _spanStart1 = _1stDt - _guildbattleStart;
                        LogHelper.Log("dev_log !!!!! FirstBattleGuildData - _spanStart1.Hours : " + _spanStart1.Hours);
                        LogHelper.Log("dev_log !!!!! FirstBattleGuildData - _spanStart1.TotalHours : " + _spanStart1.TotalHours);

                        if (_spanStart1.Hours < 0)
                        {
                            return null;
                        }
                    }

                    return guildbattleData;

                default:
                    break;
            }

            
            // 現在エントリーしていない。過去の試合が存在する、を考慮
            if (_isSchduled && guildbattleData != null && guildbattleData.teamData != null)
            {
                return guildbattleData;
            }

            return null;
        }
    }

    public DateTime LastMatchingTime
    {
        get
        {
            // The value is computed once and cached; only UpdateInstance resets the flag.
            if (m_isReloadLastTime)
            {
                DateTime _lasttime = new DateTime();

                // The starting value is the latest StartTime in the time list, found by scanning
                // every item rather than taking the first. Example: slots at 12:00, 20:00 and
                // 22:00 give 22:00.
                List<GuildbattleTimeData> _gblist = masterDataManager.Instance.GetGuildbattleTimeList(true);

                if (_gblist != null && _gblist.Count > 0)
                {
                    _lasttime = System.DateTime.Parse(_gblist[0].StartTime);

                    foreach (GuildbattleTimeData _gb in _gblist)
                    {
                        DateTime _stDt = System.DateTime.Parse(_gb.StartTime);
                        if (_stDt > _lasttime)
                        {
                            _lasttime = _stDt;
                        }

                    }
                }
                LogHelper.Log("dev_log !!!!! _lastTime : " + _lasttime);

                uDataBaseUnityConstData _dataBaseUnityConstData = masterDataManager.Instance.DataBaseUnityConst.lastguildbattletime;
                if (_dataBaseUnityConstData != null)
                {
                    // A lastguildbattletime constant replaces the list result. If its value fails
                    // to parse, TryParse sets _lasttime to DateTime.MinValue and the list result
                    // is lost.
                    if (DateTime.TryParse(_dataBaseUnityConstData.unityValue, out _lasttime))
                    {
                        LogHelper.Log("dev_log !!!!! A _lastTime : " + _lasttime);
                        LogHelper.Log("dev_log !!!!! A _lastTime.Hour : " + _lasttime.Hour);
                        // Example: a constant parsed as 02:00 today and read at 10:00 becomes
                        // 02:00 tomorrow. Read at 03:00, it stays today.
                        if (DateTime.Now.Hour >= 5)
                        {
                            if (_lasttime.Hour < 5)
                            {
                                // 時間が明けたあとに取得した値が０〜5時以前なら　時間設定を１日進める
                                _lasttime = _lasttime.AddDays(1);
                                LogHelper.Log("dev_log !!!!! B _lastTime : " + _lasttime);
                            }

                        }
                    }
                }
                else
                {

                    // Without the constant, the matchingEnd offset is subtracted, 15 minutes by
                    // default: a latest slot at 22:00 gives 21:45. A constant's value is used
                    // without this offset.
                    int _offset = -15;
                    if (masterDataManager.Instance.GuildbattleMatchingLimit != null)
                    {
                        _offset = masterDataManager.Instance.GuildbattleMatchingLimit.matchingEnd * -1;
                    }

                    _lasttime = _lasttime.AddMinutes(_offset);
                }

                                
                m_lastMatchingTime = _lasttime;
                
                LogHelper.Log("dev_log !!!!! C _lastTime : " + _lasttime);
                m_isReloadLastTime = false;

            }

            return m_lastMatchingTime;
        }
    }

    public uGuildbattleData SecondBattleGuildData
    {
        get
        {
            // Here _1stScheduled holds the key of the second slot (index 1), and every time below
            // refers to that slot.
            int _1stScheduled = 0;
            bool _isSchduled = false;

            DateTime _now = DateTime.Now;

            if (masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList != null && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList.Count > 1 && masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime > 0)
            {
                _1stScheduled = masterDataManager.Instance.UserTeamInfoSimple.battleHopeEntryList[1].hopeStartTime;
            }

            GuildbattleTimeData _scGuildbattleTimeData = masterDataManager.Instance.GetGuildbattleTimeData(_1stScheduled);


            DateTime _1stDt = _now;
            DateTime _1edDt = _now;
            if (_scGuildbattleTimeData != null)
            {
                _1stDt = DateTime.Parse(_scGuildbattleTimeData.StartTime);
                _1edDt = DateTime.Parse(_scGuildbattleTimeData.EndTime);
            }

            _1stDt = _1stDt.AddMinutes(-30);

            TimeSpan _span = _1stDt - _now;
            TimeSpan _end_span = _1edDt - _now;

            // With two or more battles today, item 0 is returned, the counterpart of
            // FirstBattleGuildData's item 1. With exactly one, the method continues and may fall
            // back to the match at the end.
            if (guildbattleTodayHistory != null && guildbattleTodayHistory.Count > 1)
            {
                return guildbattleTodayHistory[0];
            }
            else if (guildbattleTodayHistory != null && guildbattleTodayHistory.Count == 1)
            {
                _isSchduled = true;
            }

            LogHelper.Log("dev_log !!!!! SecondBattleGuildData - GbSequence : " + GbSequence);

            switch (GbSequence)
            {
                case GB_SEQUENCE.AFTER_MATHING:
                case GB_SEQUENCE.IN_PROCESS:
                    // Unlike FirstBattleGuildData, this window requires the slot's time data. The
                    // match is shown from 30 minutes before the second slot's start until that
                    // slot ends.
                    if (_scGuildbattleTimeData != null && _span.TotalMinutes < 0 && _end_span.TotalMinutes > 0)
                    {
                        return guildbattleData;
                    }

                    break;

                case GB_SEQUENCE.AFTER_BATTLE:
                case GB_SEQUENCE.TODAY_END:

                    // Null history is handled here.
                    if (guildbattleTodayHistory == null)
                    {

                        if (_scGuildbattleTimeData != null && guildbattleData != null && guildbattleData.teamData != null)
                        {
                            _1stDt = _now;
                            if (_scGuildbattleTimeData != null)
                            {
                                _1stDt = System.DateTime.Parse(_scGuildbattleTimeData.StartTime);
                            }

                            DateTime _guildbattleStart = _now;
                            DateTime.TryParse(guildbattleData.guildbattleStart, out _guildbattleStart);

                            TimeSpan _spanStart1 = _1stDt - _guildbattleStart;
                            LogHelper.Log("dev_log !!!!! SecondBattleGuildData - _spanStart1.Hours : " + _spanStart1.Hours);
                            LogHelper.Log("dev_log !!!!! SecondBattleGuildData - _spanStart1.TotalHours : " + _spanStart1.TotalHours);

                            // Hours == 0 accepts a match whose start differs from the second
                            // slot's start by less than one hour in the hours component. Whole
                            // days are ignored, so a gap of exactly 24 hours also passes.
                            if (_spanStart1.Hours == 0)
                            {
                                return guildbattleData;
                            }
                        }
                    }
                    else if (guildbattleTodayHistory.Count == 0)
                    {
                        // An empty list gets the same one-hour check as a null list.
                        if (_scGuildbattleTimeData != null && guildbattleData != null && guildbattleData.teamData != null)
                        {
                            _1stDt = _now;
                            if (_scGuildbattleTimeData != null)
                            {
                                _1stDt = System.DateTime.Parse(_scGuildbattleTimeData.StartTime);
                            }

                            DateTime _guildbattleStart = _now;
                            DateTime.TryParse(guildbattleData.guildbattleStart, out _guildbattleStart);

                            TimeSpan _spanStart1 = _1stDt - _guildbattleStart;
                            LogHelper.Log("dev_log !!!!! SecondBattleGuildData - _spanStart2.Hours : " + _spanStart1.Hours);
                            LogHelper.Log("dev_log !!!!! SecondBattleGuildData - _spanStart2.TotalHours : " + _spanStart1.TotalHours);

                            if (_spanStart1.Hours == 0)
                            {
                                return guildbattleData;
                            }
                        }
                    }
                    else
                    {
                        // This is reached with exactly one battle in history; the match is
                        // returned whenever the second slot's time data exists.
                        if (_scGuildbattleTimeData != null)
                        {
                            return guildbattleData;
                        }
                    }
                    break;

                default:
                    break;
            }

            // マッチング前に表示する[前回の対戦相手]
            if (_isSchduled && guildbattleData != null && guildbattleData.teamData != null)
            {
                return guildbattleData;
            }

            return null;
        }
    }

    public int NextBattleNo
    {
        get
        {
            if (guildbattleTodayHistory == null)
            {
                return 0;
            }

            // Example: one battle fought today gives 2, while a null history gives 0 rather than
            // 1.
            return guildbattleTodayHistory.Count + 1;
        }
    }

    protected override void UpdateInstance()
    {
        base.UpdateInstance();

        // Rebuilt only when the team info is known. Without qualifying event data the list stays
        // empty.
        if (masterDataManager.Instance.UserTeamInfoSimple != null && masterDataManager.Instance.UserTeamInfoSimple.teamData != null)
        {
            SelectionBattleHistory = new List<SelectionDayResult>();
            if (selectionEventData != null)
            {
            DateTime _selectionStartDate = selectionEventData.SelectionStartDate;

            LogHelper.Log("uGuildbattleEntryInfo.UpdateInstance() selectionStartDate = "+_selectionStartDate);
            // Builds six entries, one per day from the parsed qualifying start onward. An
            // unparseable start makes the first entry DateTime.MinValue.
            for (int i = 0; i < 6; i++)
            {
                SelectionBattleHistory.Add(new SelectionDayResult(_selectionStartDate.AddDays(i)));
            }
            }
            // Requiring selectionEventData here guarantees that the six-entry table exists before
            // dayNum indexes it.
            if (selectionEventData != null && selectionBattleHistory != null)
            foreach (uGuildSelectionHistoryDay _history in selectionBattleHistory)
            {
                // dayNum 1 to 6 maps to index 0 to 5; other days, and days with a null round list,
                // are skipped.
                if (_history.dayNum > 6)
                {
                    continue;
                }
                if (_history.dayNum < 1)
                {
                    continue;
                }
                if (_history.history == null)
                {
                    continue;
                }
                if (_history.history.Count > 0)
                {
                    // Only the first two rounds of a day are recorded: round 0 fills Result1st and
                    // round 1 fills Result2nd, and any further rounds are ignored.
                    SelectionBattleHistory[_history.dayNum - 1].Result1st = _history.history[0].guildbattleResult;
                }
                if (_history.history.Count > 1)
                {
                    SelectionBattleHistory[_history.dayNum - 1].Result2nd = _history.history[1].guildbattleResult;
                }
            }
            
            // Forces LastMatchingTime to recompute on its next read; this happens only when team
            // info is known.
            m_isReloadLastTime = true;
        }
    }

}
