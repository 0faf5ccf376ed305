/*
 * Holds one guild battle match and its timing. UpdateInstance turns the server's second offsets
 * into BattleStartTime and BattleEndTime. The remaining-seconds, IsOpen and IsValid properties
 * then compare those stored times with the clock on every read, so their results change as time
 * passes between updates.
 */
using System;

/// <summary>
/// Apiの戻り値 : ギルドバトルエントリ履歴 API -> /guildbattle/v004/getGuildbattleEntryHistory/
///              プロック内のギルドバトルエントリー取得 API -> /guildbattle/v004/getGuildbattleEntry/       の戻り値の一つ　
/// ギルドバトルエントリ履歴表示で使用
/// </summary>
public class uGuildbattleData : APIResponseBase
{
    public int guildbattleEntryId;
    public int guildbattleId;
    public int teamId;
    public string teamName;
    public int matchingValue1;
    public int matchingValue2;
    public int matchingValue3;
    public int joinFlg;
    public int guildbattleTeamPoint;
    public int guildbattleBefore;
    public int guildbattleResult;
    public GuildBattleRule guildbattleRule;
    public string guildbattleStart;
    public string guildbattleEnd;
    public int status;
    public int reminderTimeStart;
    public int reminderTimeEnd;
    public int targetTeamId;
    public int estimateWinPoint;
    public int estimateDrawPoint;
    public int estimateLosePoint;
    public int teamRank;
    public int rankingRank;
    public int rankingPoint;

    public uTeamData teamData;					// 対戦相手情報
    public uGuildTeamStatus teamStatus;			// 戦績
    public uGuildUserStatus userData;							// 自チーム情報

    public DateTime BattleStartTime;
    public DateTime BattleEndTime;

    /// <summary>
    /// The non-zero values are distinct powers of two.
    /// </summary>
    public enum GuildBattleRule
    {
        [RsEnumAlias("通常モード")]
        NORMAL = 0,
        [RsEnumAlias("全員前列モード")]
        ALL_FRONT = 1,
        [RsEnumAlias("ハイテンションモード")]
        GAUGE_UP = 2,
        [RsEnumAlias("勝利時GP２倍モード")]
        POINT_x2 = 4,
        [RsEnumAlias("オーバードライブデイ")]
        OVER_DRIVE_DAY = 8,				// オーバードライブデイ
        [RsEnumAlias("勝利報酬２倍モード")]
        WIN_REWARD_x2 = 16,				// 勝利報酬２倍
    }

    public int ReminederTimeStart
    {
        get
        {
            // The cast truncates toward zero, and the value turns negative once the start has
            // passed. Example: 90.7 seconds left gives 90.
            return (int)(BattleStartTime - DateTime.Now).TotalSeconds;
        }
    }

    public int ReminederTimeEnd
    {
        get
        {
            return (int)(BattleEndTime - DateTime.Now).TotalSeconds;
        }
    }

    public bool IsOpen
    {
        get
        {
            if (BattleStartTime > DateTime.Now)
            {
                return false;
            }
            if (BattleEndTime < DateTime.Now)
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Stays true until the end time passes, so it covers both the wait before the start and the
    /// open window. IsOpen covers only the window.
    /// </summary>
    public bool IsValid
    {
        get
        {
            if (BattleStartTime > DateTime.Now)
            {
                return true;
            }
            if (BattleEndTime > DateTime.Now)
            {
                return true;
            }
            return false;
        }
    }

    protected override void UpdateInstance()
    {
        base.UpdateInstance();

        // マッチング前に reminderTimeEnd = 0 の場合があるための処置
        if (reminderTimeStart > 0)
        {
            // A non-positive offset keeps the previously stored time. If that is still
            // default(DateTime), IsValid and IsOpen both return false.
            BattleStartTime = DateTime.Now.AddSeconds(reminderTimeStart);
        }
        if (reminderTimeEnd > 0)
        {
            BattleEndTime = DateTime.Now.AddSeconds(reminderTimeEnd);
        }
    }
}
