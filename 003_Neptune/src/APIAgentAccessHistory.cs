/*
 * Decides, per API id, whether an API call needs to go to the server again. It uses one of three
 * records: the last call time, the last sequence number read from APIAgent.Instance.SequenceId, or
 * the last value passed in. Each IsAccessUpdateFor method returns true when a new call is due. The
 * matching Insert method is meant to run after the call, so the next check has a baseline. All
 * three modes share the time record, because InsertForSpan and InsertForValue also stamp it and
 * their Delete methods clear it. When IsUse is false, every check returns true and Insert and
 * Delete do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class APIAgentAccessHistory : MonoBehaviour
{
    #region ステータス定義

    public enum ID
    {
        MYPAGE_ALL,            // マイページ情報(女将)
        HOME_TIMELINE,            // ホーム タイムライン情報
        BATTLE_TOWER_USER_STATUS,       // バトルタワー 
        PRESENT_BOX,			// プレゼントボックス
        SUBJUGATION_TOP,		// 討伐トップ
        STORY_TOP,		// ストーリートップ
        STORY_QUEST_MISSION_INFO,		// ストークエストミッション
        LOGIN_BONUS,				// ログインボーナスページ
        ASSETBUNDLECLEAR,           // アセットバンドルキャッシュックリアAPI
    }
    public enum SPAN
    {
        SHORT,
        LONG,
    }

    #endregion

    #region メンバ変数

    public bool IsUse = false;
    private Dictionary<ID, DateTime> historyDicTime;
    private Dictionary<ID, int> historyDicSequenceId;
    private Dictionary<ID, int> historyDicValue;


    /// <summary> 短期更新判定用 [遷移回数]</summary>
    private Dictionary<SPAN, int> dicSequenceId;
    /// <summary> 短期更新判定用 [時間 min]</summary>
    private Dictionary<SPAN, int> dicTimes;
    /// <summary> 短期更新判定用 </summary>
    public static readonly int SEQUENCE_INTERVAL_SHORT = 10;/// <summary> 短期更新判定用 </summary>
    public static readonly int SEQUENCE_INTERVAL_LONG = 30;

    #endregion




	// Use this for initialization
	public APIAgentAccessHistory()
    {
        this.historyDicTime = new Dictionary<ID, DateTime>();
        this.historyDicSequenceId = new Dictionary<ID, int>();
        this.historyDicValue = new Dictionary<ID, int>();
        // Sequence gaps that force an update: SHORT is 10 steps and LONG is 30.
        this.dicSequenceId = new Dictionary<SPAN, int>() {
            { SPAN.SHORT, SEQUENCE_INTERVAL_SHORT },
            { SPAN.LONG, SEQUENCE_INTERVAL_LONG }
        };
        // Elapsed-second limits read by IsAccessUpdateForPassTime: SHORT is 300 (5 min) and LONG
        // is 1800 (30 min).
        this.dicTimes = new Dictionary<SPAN, int>() {
            { SPAN.SHORT, 5*60 },
            { SPAN.LONG, 30*60 }
        };
	}

    /// <summary>
    /// 指定APIの最終呼び出し時刻から差分時刻が１時間以上たっているならtrue
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsAccessUpdateForTime(ID id)
    {
        if (IsUse == false)
        {
            return true;
        }
        if (historyDicTime.ContainsKey(id) == false)
        {
            return true;
        }
        DateTime p = System.DateTime.Now;
        DateTime h = historyDicTime[id];
        // x is 05:00 today. A record made at or before it, checked at or after it, means the day
        // has rolled over. For example, recorded 04:30 and checked 05:10 gives true, while
        // recorded 04:30 and checked 04:50 falls through.
        DateTime x = new System.DateTime(p.Year, p.Month, p.Day, 5, 0, 0);
        if (h <= x && x <= p)
        {//日またぎでAPIチェック
            return true;
        }


        // Past the 05:00 test this id never reports an update, so it goes out at most once between
        // two 05:00 boundaries unless its record is deleted.
        if (id == ID.ASSETBUNDLECLEAR)
        {//アセットバンドルキャッシュはアセットバンドルのタイムスタンプが変わるまでは一日に一回だけcppーサーバーアクセスしない
            return false;
        }


        {//アセットバンドルキャッシュのタイムスタンプ更新時を考慮して
            // h.Day and p.Day are days of the month, and a difference gives true. Otherwise the
            // elapsed whole seconds must reach 3600; for example, recorded 06:00 and checked 06:40
            // is 2400 s and gives false.
            if (h.Day != p.Day)
            {
                return true;
            }
            int span = System.Convert.ToInt32((p.Ticks - h.Ticks) / TimeSpan.TicksPerSecond);
            return span >= 3600;//１時間たったらはAPIを呼ぶ
        }
    }

    /// <summary>
    /// 指定値の最終呼び出し時刻を記録
    /// </summary>
    /// <param name="id"></param>
    public void InsertForTime(ID id)
    {
        if (IsUse == false)
        {
            return;
        }
        historyDicTime[id] = System.DateTime.Now;
    }

    /// <summary>
    /// 指定APIの時刻データを削除
    /// </summary>
    /// <param name="id"></param>
    public void DeleteForTime(ID id)
    {
        if (IsUse == false)
        {
            return;
        }

        if (historyDicTime.ContainsKey(id))
        {
            historyDicTime.Remove(id);
        }
    }


    #region 30 box ver

    /// <summary>
    /// 指定APIの最終呼び出しシーケンスから差分シーケンスが指定シーケンス以上たっているならtrue
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsAccessUpdateForSpan(ID id, SPAN span)
    {
        if (IsUse == false)
        {
            return true;
        }
        if (historyDicSequenceId.ContainsKey(id) == false)
        {
            return true;
        }

        // Example with SHORT: last recorded sequence 5 and current 14 give a gap of 9, below 10,
        // so the time check decides; a current value of 15 gives true at once.
        int x = dicSequenceId[span];
        int h = historyDicSequenceId[id];
        int p = APIAgent.Instance.SequenceId;

        if ((p - h) >= x)
        {
            return true;
        }
        // InsertForSpan writes both; DeleteForTime alone leaves a sequence entry with no time,
        // and then an update is reported as needed.
        return IsAccessUpdateForPassTime(id, span);
    }

    /// <summary>
    /// 指定時刻を経過していればtrue
    /// </summary>
    /// <param name="id"></param>
    /// <param name="span"></param>
    /// <returns></returns>
    bool IsAccessUpdateForPassTime(ID id, SPAN span)
    {
        // Reports an update as needed if no time was recorded for this id.
        DateTime h;
        if (historyDicTime.TryGetValue(id, out h) == false)
        {
            return true;
        }
        DateTime p = System.DateTime.Now;
        if (h.Day != p.Day)
        {
            return true;
        }
        // Whole seconds since the record are compared with dicTimes; with SHORT, 6 minutes (360 s)
        // reaches 300 and gives true.
        int t = System.Convert.ToInt32((p.Ticks - h.Ticks) / TimeSpan.TicksPerSecond);
        return (t >= dicTimes[span]);
    }



    /// <summary>
    /// 指定値の最終呼び出しシーケンスを記録
    /// </summary>
    /// <param name="id"></param>
    public void InsertForSpan(ID id)
    {
        if (IsUse == false)
        {
            return;
        }
        // Stores the current sequence and, through InsertForTime, the current time, so both span
        // tests have a baseline.
        historyDicSequenceId[id] = APIAgent.Instance.SequenceId;
        InsertForTime(id);
    }

    /// <summary>
    /// 指定APIのシーケンスデータを削除
    /// </summary>
    /// <param name="id"></param>
    public void DeleteForSpan(ID id)
    {
        if (IsUse == false)
        {
            return;
        }

        if (historyDicSequenceId.ContainsKey(id))
        {
            historyDicSequenceId.Remove(id);
        }
        // Also drops the time record, which the other two modes share for this id.
        DeleteForTime(id);
    }




    #endregion

    #region 値での判定
    /// <summary>
    /// 指定APIの最終呼び出し値から差分値が異なっているならtrue
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public bool IsAccessUpdateForValue(ID id,int value)
    {
        if (IsUse == false)
        {
            return true;
        }
        if (historyDicValue.ContainsKey(id) == false)
        {
            return true;
        }

        int h = historyDicValue[id];

        // A changed value forces an update; an unchanged one still does after 1800 seconds (LONG)
        // or a change of day.
        if (value != h)
        {
            return true;
        }
        return IsAccessUpdateForPassTime(id, SPAN.LONG);
    }

    /// <summary>
    /// 指定値の最終呼び出し値を記録
    /// </summary>
    /// <param name="id"></param>
    public void InsertForValue(ID id,int value)
    {
        if (IsUse == false)
        {
            return;
        }
        historyDicValue[id] = value;
        InsertForTime(id);
    }

    /// <summary>
    /// 指定APIの値データを削除
    /// </summary>
    /// <param name="id"></param>
    public void DeleteForValue(ID id)
    {
        if (IsUse == false)
        {
            return;
        }

        if (historyDicValue.ContainsKey(id))
        {
            historyDicValue.Remove(id);
        }
        DeleteForTime(id);
    }

    #endregion
}
