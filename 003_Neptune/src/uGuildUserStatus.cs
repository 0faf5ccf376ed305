using UnityEngine;

/// <summary>
/// JSON[ teamStatus ]( ユーザー情報 )
/// Apiの戻り値 : ギルドバトルエントリ履歴 API -> /guildbattle/v004/getGuildbattleEntryHistory/ の戻り値の一つ
/// </summary>

public class uGuildUserStatus : APIResponseBase
{
    /// <summary>
    /// Job data of the player's own team.
    /// </summary>
    public uJobListData jobData;
}
