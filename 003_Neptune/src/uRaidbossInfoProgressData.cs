/// <summary>
/// Per-user progress counters for one raid boss, carried as uRaidbossInfo.raidbossProgressData. The
/// fields are plain values with no derived members, so no totals are summed or checked here.
/// </summary>
public class uRaidbossInfoProgressData:APIResponseBase
{	

	public int              userRaidbossProgressId;   //! ユーザーレイドボス進行状況ID
    public int              userId;                   //! ユーザーID
    public int              raidbossId;               //! レイドボスID
    public int              jobRank;                  //! 討伐者リーグ
    public int              winCount;                 //! 討伐回数
    public int              helpWinCount;             //! 応援回数
    public int              totalWinCount;            //! 合計討伐箇所
    public int              tryCount;                 //! 戦闘回数
    public int              helpCount;                //! ヘルプ手動回数
    public int              maxDamage;                //! 与えた最大ダメージ
    public int              totalDamage;              //! 与えた総ダメージ
    public int              maxChainCount;            //! 最大連撃数

}
