/*
 * Carries one subjugation team's bonus values and limits, with its string times converted to
 * DateTime fields.
 */
using System;
using UnityEngine;

public class uGuildSubjugationData : APIResponseBase
{
    public int subjugationTeamStatusId;
    public int subjugationEventId;
    public int subjugationId;
    public int teamId;
    public int chainNum;
    public int attackBonus;
    public int attackBonusLimit;
    public int defenseBonus;
    public int defenseBonusLimit;
    public string startTime;
    public string endTime;

    public DateTime StartTime;
    public DateTime EndTime;

    protected override void UpdateInstance()
    {
        // A failed parse leaves StartTime or EndTime as DateTime.MinValue.
        DateTime.TryParse(startTime, out StartTime);
        DateTime.TryParse(endTime, out EndTime);
    }

}
