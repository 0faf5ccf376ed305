/*
 * Carries the win, lose or draw result of one qualifying round.
 */
using UnityEngine;

public class uGuildSelectionHistoryRound : APIResponseBase
{

    public uGuildbattleEntryInfo.SELECTION_RESULT guildbattleResult;
}
