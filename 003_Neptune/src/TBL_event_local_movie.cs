/*
 * Defines event local movie rows tied to an extended start/end time entry. Each row holds up to
 * three movies, two before the event starts and one after, and each movie has a play-point value
 * and a flag field. ePlayPointBit gives locations as single bits so several can be combined in one
 * value, and EventLocalMovieMasterData keeps the rows as a serialized list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class EventLocalMovieData : response_BASE
{
    public enum ePlayPointBit
    {
        NONE                    = 0x0,

        HOME                    = 0x1,

        TERMINAL_OPEN           = 0x2,

        TERMINAL_BANNER         = 0x4,

        QUEST_LIST_TOP          = 0x8,

        QUEST_START             = 0x10,

        RAID_LIST               = 0x20,

        QUEST_RAID_APPEAR       = 0x40,

        FROM_WEBVIEW            = 0x80,

        EVENT_TOP               = 0x100,

        /// <summary>
        /// RARE_RAID is a combination rather than a single bit: 0x7A is TERMINAL_OPEN,
        /// QUEST_LIST_TOP, QUEST_START, RAID_LIST and QUEST_RAID_APPEAR together, so a mask test
        /// against it covers those five points.
        /// </summary>
        RARE_RAID               = 0x7A,
    }

    public int EventLocalMovieId;       // EVENTのローカル動画

    public int ExtendStartEndTimeId;    // 拡張開始終了時刻ID

    public int OpId1st;                 // 動画ID (開始前１回目)

    public int OpId1stPoint;            // 動画再生位置（開始前１回目）

    public int Op1stMemoryFlg;          // 開始前１回目の動画を表示するかのチェック （開始前１回目の動画のみ利用）

    public int OpId2nd;                 // 動画ID (開始前２回目)

    public int OpId2ndPoint;            // 動画再生位置（開始前２回目）

    public int Op2ndMemoryFlg;          // 開始前２回目の動画を表示するかのチェック　（開始前２回目の動画のみ利用）

    public int EdId;                    // 動画ID (開始後)

    public int EdIdPoint;               // 動画再生位置（開始後）

    public int EdMemoryFlg;             // 開始後の動画を表示するかのチェック （開始後の動画のみ利用）
}

[Serializable]
public class EventLocalMovieMasterData : UnityEngine.ScriptableObject
{
    [SerializeField]
    public List<EventLocalMovieData> list = new List<EventLocalMovieData>();
}
