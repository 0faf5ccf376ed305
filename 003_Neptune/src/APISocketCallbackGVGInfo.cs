/*
 * Holds the guild battle info response: the caller's own status, the team status containers and
 * the team effect containers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// [20000]ギルドバトル：図鑑情報の取得 APIコールバック
/// </summary>
public class APISocketCallbackGvGInfo : APISocketCallbackBase
{
    public APISocketCallbackGvGMyStatus userData;
    public List<APISocketCallbackGvGTeamStatusContainer> guildbattleInfo;
    public List<APISocketCallbackGvGTeamEffectContainer> effectList;

    // 各データを所持しているか
    public bool IsValid
    {
        get
        {
            // Valid only with at least two team containers, so a null or one-entry list is
            // rejected.
            if( guildbattleInfo==null ) return false;
            if( guildbattleInfo.Count<2 ) return false;
            return true;
        }
    }
}
