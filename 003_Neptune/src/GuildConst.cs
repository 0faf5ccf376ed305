/*
 * Defines the option sets for guild and member search and settings screens, with each enum value
 * tagged by an RsEnumAlias display label, and turns them into id-to-label dictionaries for
 * selection lists. GetConst and GetConstValue take the labels from GetAlias. GetGRank and the two
 * battle-time methods build their lists from masterDataManager master data. Every list builder can
 * put an optional default label under key 0 ahead of the real entries, so real ids must not be 0
 * when a default is passed.
 */
using System;
using System.Collections.Generic;
using JsonFx.Json;

/// <summary>
/// ギルド用定数
/// </summary>
public class GuildConst
{
    /// <summary>
    /// 自動入会受諾
    /// </summary>
    public enum eAutoAccept
    {
        [RsEnumAlias("指定なし")]
        NONE = 0,

        [RsEnumAlias("自動入会ON")]
        AUTO = 1,
    }

    /// <summary>
    /// チャットペース
    /// </summary>
    public enum eChatPace
    {
        [RsEnumAlias("がっつり")]
        HIGH = 1,

        [RsEnumAlias("そこそこ")]
        MIDDLE = 2,

        [RsEnumAlias("まったり")]
        LOW = 3,

        [RsEnumAlias("無言でもOK")]
        SILENCE = 4,
    }

    /// <summary>
    /// 空席ズレ
    /// </summary>
    public enum eEmptySeat
    {
        [RsEnumAlias("あり")]
        ENPTY = 1,
    }

    /// <summary>
    /// イベントペース
    /// </summary>
    public enum eEventPace
    {
        [RsEnumAlias("上位を目指す")]
        BURST = 1,

        [RsEnumAlias("がっつり")]
        HIGH = 2,

        [RsEnumAlias("そこそこ")]
        MIDDLE = 3,

        [RsEnumAlias("まったり")]
        LOW = 4,
    }

    /// <summary>
    /// GVGペース
    /// </summary>
    public enum eGvgPace
    {
        [RsEnumAlias("最強を目指す")]
        BURST = 1,

        [RsEnumAlias("がっつり")]
        HIGH = 2,

        [RsEnumAlias("そこそこ")]
        MIDDLE = 3,

        [RsEnumAlias("まったり")]
        LOW = 4,
    }

    /// <summary>
    /// 無所属フラグ
    /// </summary>
    public enum eIsIndependent
    {
        [RsEnumAlias("無所属")]
        INDEPENDENT = 1,

        /// <summary>
        /// DEPENDENT takes the value 2 implicitly, following INDEPENDENT = 1.
        /// </summary>
        [RsEnumAlias("所属中")]
        DEPENDENT,
    }

    /// <summary>
    /// プレイ時間帯
    /// </summary>
    public enum ePlayTime
    {
        [RsEnumAlias("昼間を希望")]
        NOON = 1,

        /// <summary>
        /// EVENING is 2 and NIGHT is 3 by implicit numbering.
        /// </summary>
        [RsEnumAlias("夕〜夜を希望")]
        EVENING,

        [RsEnumAlias("夜遅くを希望")]
        NIGHT,
    }

    /// <summary>
    /// 総合力範囲
    /// </summary>
    public enum ePowerRange
    {
        [RsEnumAlias("0〜99999")]
        CATEGORY1 = 1,

        /// <summary>
        /// CATEGORY2 to CATEGORY8 continue implicitly as 2 to 8. The ranges are 100000 wide up to
        /// CATEGORY5 and wider after that, and CATEGORY8 has no upper bound.
        /// </summary>
        [RsEnumAlias("100000〜199999")]
        CATEGORY2,

        [RsEnumAlias("200000〜299999")]
        CATEGORY3,

        [RsEnumAlias("300000〜399999")]
        CATEGORY4,

        [RsEnumAlias("400000〜499999")]
        CATEGORY5,

        [RsEnumAlias("500000〜699999")]
        CATEGORY6,

        [RsEnumAlias("700000〜999999")]
        CATEGORY7,

        [RsEnumAlias("1000000〜")]
        CATEGORY8,
    }

    /// <summary>
    /// 実力
    /// </summary>
    public enum eStrength
    {
        [RsEnumAlias("超上級者希望")]
        BURST = 1,

        [RsEnumAlias("上級者希望")]
        HIGH,

        [RsEnumAlias("初・中級者希望")]
        MIDDLE,

        [RsEnumAlias("初級者限定")]
        LOW,
    }

    /// <summary>
    /// ギフト送信
    /// </summary>
    public enum eWelcomeRookie
    {
        /// <summary>
        /// Here ON is 1 and OFF is 2, unlike eWelcomeRookieForWanted, where OFF is 0. A stored int
        /// has to be read with the same enum it was written with.
        /// </summary>
        [RsEnumAlias("ON")]
        ON = 1,

        [RsEnumAlias("OFF")]
        OFF,
    }

    /// <summary>
    /// ギフト送信(募集用)
    /// </summary>
    public enum eWelcomeRookieForWanted
    {
        [RsEnumAlias("OFF")]
        OFF = 0,

        [RsEnumAlias("ON")]
        ON = 1,
    }

    /// <summary>
    /// Ｇランクリストを取得
    /// </summary>
    public static Dictionary<int, string> GetGRank(string _default = null)
    {
        // M.P.T上でＧランク設定をしているので、そのリストを取得
        List<GuildbattleLeagueData> leagueList = new List<GuildbattleLeagueData>(masterDataManager.Instance.MasterGuildbattleLeagueList);
        // Keys are GuildbattleLeagueId values, and each label puts Gランク before the league name.
        // Dictionary.Add throws on a repeated key, so league ids must be unique, and non-zero when
        // _default is given.
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (_default != null)
        {
            dic.Add(0, _default);
        }

        foreach (var league in leagueList)
        {
            dic.Add(league.GuildbattleLeagueId, string.Format("Gランク{0}", league.LeagueName));
        }
        return dic;
    }

    /// <summary>
    /// バトル開始時間を取得(HH:mm)
    /// </summary>
    public static Dictionary<int, string> GetBattleStartTime(string _default = null)
    {
        // The true argument goes straight to GetGuildbattleTimeList. Each entry maps its id to the
        // start time only: a StartTime of "21:30:00" gives "21:30〜". DateTime.Parse uses the
        // current culture and throws FormatException on text that is not a date or time.
        List<GuildbattleTimeData> timeList = masterDataManager.Instance.GetGuildbattleTimeList(true);
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (_default != null)
        {
            dic.Add(0, _default);
        }
        foreach (var item in timeList)
        {
            dic.Add(item.GuildbattleTimeId, DateTime.Parse(item.StartTime).ToString("HH:mm〜"));
        }
        return dic;
    }

    /// <summary>
    /// バトル開始終了時間を取得(H:mm〜HH:mm)
    /// </summary>
    public static Dictionary<int, string> GetBattleStartEndTime(string _default = null)
    {
        List<GuildbattleTimeData> timeList = masterDataManager.Instance.GetGuildbattleTimeList(true);
        Dictionary<int, string> dic = new Dictionary<int, string>();

        if (_default != null)
        {
            dic.Add(0, _default);
        }
        foreach (var item in timeList)
        {
            // Start and end are joined after the tilde: StartTime "21:00:00" and EndTime
            // "21:30:00" give "21:00〜21:30".
            dic.Add(item.GuildbattleTimeId, DateTime.Parse(item.StartTime).ToString("HH:mm〜") + DateTime.Parse(item.EndTime).ToString("HH:mm"));
        }
        return dic;
    }

    /// <summary>
    /// enumの項目から文字列一覧を取得
    /// </summary>
    public static Dictionary<int, string> GetConst(Type _enumType, string _default = null)
    {
        Dictionary<int, string> returnData = new Dictionary<int, string>();

        if (_default != null)
        {
            returnData.Add(0, _default);
        }

        // Enum.GetValues lists members in ascending value order. The (int) cast unboxes, so
        // _enumType must be an enum with an int underlying type. For eAutoAccept or
        // eWelcomeRookieForWanted, whose lowest member is 0, passing _default makes Add throw on
        // the repeated key 0.
        foreach (var data in Enum.GetValues(_enumType))
        {
            returnData.Add((int)data, ((Enum)data).GetAlias());
        }

        return returnData;
    }

    /// <summary>
    /// Int値から文字列を取得
    /// </summary>
    public static string GetConstValue(Type _enumType, int _intValue)
    {
        // Scans the enum's values one by one. GetConstValue(typeof(eChatPace), 3) returns the LOW
        // label, while 0 matches no eChatPace member and falls through to the fixed 未設定 label.
        foreach (var data in Enum.GetValues(_enumType))
        {
            int intData = (int)data;
            if (intData == _intValue)
            {
                return ((Enum)data).GetAlias();
            }
        }
        return "未設定";
    }
}
