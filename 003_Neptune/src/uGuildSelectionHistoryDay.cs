/*
 * Carries one qualifying day's number and that day's rounds.
 */
using UnityEngine;
using System.Collections.Generic;

public class uGuildSelectionHistoryDay : APIResponseBase
{
    public int dayNum;
    public List<uGuildSelectionHistoryRound> history;
}
