/*
 * Holds one team's standing in a guild battle: points, chain count, bonus limits, members,
 * team-wide effects and overdrive chain figures. Its three properties read chainBonusInfo and
 * apply defaults when it is absent, so the level is always at least 1 and missing bonuses are 0.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得の獲得ポイント
/// </summary>
public class APISocketCallbackGvGTeamStatus : APISocketCallbackBase
{
    public int guildbattleTeamStatusId;     //ギルドバトルId
    public int guildbattleId;       //ギルドバトルId
    public int teamId;              //団体Id
    public int teamPoint;
    public int chainNum;            //連撃回数
    public int attackBonus;         // 相手に奪われない状態を維持しうるポイント
    public int attackBonusLimit;    // 相手に奪われない状態を維持しうるポイント量
    public int defenseBonus;        // チームが持っているポイントのうち、チームスキル以外で減らされないもの
    public int defenseBonusLimit;   // チームが持っているポイントのうち、チームスキル以外で減らされないものの最大量
    public List<APISocketCallbackGvGMemberStatus> memberList;       //ユーザー情報
    public List<APISocketCallbackGvGEffectData> effectList; // チーム全体に適応されているスキル効果

    // チームスキルの連撃ボーナス情報
    public APISocketCallbackGvGTeamChainBonus chainBonusInfo;

    public int chainLimitOverDrive;     // ODが確定するチェイン数
    public int chainNumOverDrive;       // 連撃の獲得オーバードライブ
    public List<int> chainUserIds;      // コンボ達成に関わったユーザーID配列
    public int overDriveLimit;          // 0から何チェーン毎にオーバードライブ

    // チェインレベル
    public int ChainLevel
    {
        get
        {
            // Missing info or a level below 1 both give 1; for example, 0 becomes 1 and 3 stays 3.
            if (chainBonusInfo == null) return 1;
            if (chainBonusInfo.chainLevel < 1) return 1;
            return chainBonusInfo.chainLevel;
        }
    }

    // ボーナスポイント（勝利時用）
    public int ChainBonusWin
    {
        get
        {
            // No bonus info means no bonus on a win, and the same holds for the loss bonus below.
            if (chainBonusInfo == null) return 0;
            return chainBonusInfo.winChainBonus;
        }
    }

    // ボーナスポイント（敗北時用）
    public int ChainBonusLose
    {
        get
        {
            if (chainBonusInfo == null) return 0;
            return chainBonusInfo.loseChainBonus;
        }
    }


}
