/// <summary>
/// Per-user progress for one boss within one rare raid event, carried in uRaidbossInfoRareRaidData;
/// nothing here derives totalWinCount from winCount.
/// </summary>
public class uRaidbossInfoRareProgressData:APIResponseBase
{	
    public int              userRareRaidbossProgressId;           //! ユーザーレアレイドボス進行状況ID
    public int              rareRaidbossEventId;      //! レアレイドボスイベントＩＤ
    public int              userId;                   //! ユーザーID
    public int              raidbossId;               //! レイドボスID
    public int              jobRank;                  //! 討伐者リーグ
    public int              winCount;                 //! 討伐回数
    public int              helpWinCount;             //! 応援回数
    public int              totalWinCount;            //! 過去のリーグ時に討伐した回数を含めた累計回数

}
