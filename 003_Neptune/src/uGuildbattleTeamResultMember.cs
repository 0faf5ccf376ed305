/// <summary>
/// ギルバト終了情報のメンバー
/// </summary>
public class uGuildbattleTeamResultMember : APIResponseBase
{
    public int guildbattleId;
    public int guildbattlePoint;
    public int guildbattleRank;
    public int guildbattleUserStatusId;
    public int teamId;
    /// <summary>
    /// userId is the key for MVP matching and for uGuildbattleHistoryDetail.GetUser.
    /// </summary>
    public int userId;
    public int attribute;
    public int jobAvatarId;
    public string nickname;
    public int position;
    /// <summary>
    /// A joinFlg above zero is what uGuildbattleHistoryDetail.JoinSelf reads as having taken part.
    /// </summary>
    public int joinFlg;
    public int bbsWriteCount;
    public int gauge;
    public int maxGauge;
    public int totalUseBp;
    public int totalUseGauge;
    public int maxPoint;
    public int point;
    public int actionCount;
    public int totalAddChain;
    public int frontRanking;
    public int attackMvpPoint;
    public int addPointAvg;
    public int attackCount;
    public int attackWinCount;
    public int defenseCount;
    public int defenseWinCount;
    public int totalAddPoint;
    public int totalPoint;
    public int totalSubPoint;
    public int impactAttackMax;
    /// <summary>
    /// Summed across the team by uGuildbattleTeamResultStatus.totalOverDriveCount.
    /// </summary>
    public int overDriveCount;
    public int backAttackCount;
    public int backAttackPoint;
    public int revengeRanking;
    public int revengeMvpPoint;
    public int revengeCount;
    public int revengePoint;
    public int supportRanking;
    /// <summary>
    /// The only fractional score in this class.
    /// </summary>
    public float supportMvpPoint;
    public int supportCount;
    public int supportPoint;
    public int cheerCount;
    public int allCheerCount;

    // フロント表示設定情報で使う箇所
    public bool IsEnemy;        // 敵味方フラグ
    /// <summary>
    /// uGuildbattleTeamResult.__UpdateInstance sets these from the team's MVP ids. Before that
    /// call, they keep their default false unless given otherwise.
    /// </summary>
    public bool IsTotalMvp;	    // トータルMVP
    public bool IsAttackMvp;	// 攻撃手段でMVP
    public bool IsRevengeMvp;   // 復讐手段でMVP
    public bool IsBackMvp;      // サポート手段でMVP
    public bool IsOverDriveMvp; // 逆撃獲得数MVP
}
