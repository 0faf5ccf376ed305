/*
 * Carries the list of past battles offered as revenge targets.
 */
using System.Collections.Generic;

/// <summary>
/// [20000]ギルドバトル：復讐対象一覧
/// </summary>
public class APISocketCallbackGvGRevengeList : APISocketCallbackBase
{
    public List<APISocketCallbackGvGAttackHistoryItem> historyList;
}
