/*
 * Holds one hunt raid-boss progress record as public int fields that all start at 0, so a field
 * missing from the response reads as 0; it has no PostProc, so it only stores what it receives.
 */
using Network;
using GameDataEnums;

/// <summary>
/// ハント進捗一覧取得
/// </summary>
public class uHuntRaidProgressData : APIResponseBase
{
    public int userDeriveRaidbossProgressId = 0;                // ハント進捗ID
    public int huntId = 0;                                      // ハントID
    public int userId = 0;                                      // ユーザーID
    public int raidbossId = 0;                                  // レイドボスID
    public int winCount = 0;                                    // 討伐数
    public int helpWinCount = 0;                                // すれ違い経由での討伐数
    public int totalWinCount = 0;                               // 累計討伐数
    public int rareWinCount = 0;                                // 累計すれ違い討伐数
}
