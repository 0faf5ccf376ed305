using System;
using System.Collections.Generic;

/// <summary>
/// ギルドバトル ユーザーリスト
/// </summary>
[Serializable]
public class uGuildbattleUserList : APIResponseBase
{
    /// <summary>
    /// May be null when the field is absent from the response.
    /// </summary>
    public List<uStatusListData> statusList;
}
