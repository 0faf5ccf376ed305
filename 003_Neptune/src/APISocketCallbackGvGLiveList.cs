/*
 * Carries the list of action history entries for a guild battle.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：履歴一覧
/// </summary>
public class APISocketCallbackGvGLiveList : APISocketCallbackBase
{
    public List<APISocketCallbackGvGLiveData> historyList;
}
