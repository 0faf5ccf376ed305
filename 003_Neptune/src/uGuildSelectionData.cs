/*
 * Holds a guild's qualifying-round data. The string times become DateTime values on each read, and
 * calcAttackTeam maps rankNum to a tier from 1 to 4.
 */
using System;
using UnityEngine;

public class uGuildSelectionData : APIResponseBase
{
    public string selectionStart;
    public string selectionEnd;
    public string startTime;		// 予選開始時間
    public int day;
    public int rankNum;
    public int point;
    public int guildbattlePoint;

    public DateTime SelectionStartDate
    {
        get
        {
            DateTime _date = DateTime.Now;
            // TryParse overwrites _date even when it fails, so a null or unparseable
            // selectionStart yields DateTime.MinValue, not the current time.
            DateTime.TryParse(selectionStart, out _date);
            return _date;
        }
    }

    public DateTime SelectionEndDate
    {
        get
        {
            DateTime _date = DateTime.Now;
            DateTime.TryParse(selectionEnd, out _date);
            return _date;
        }
    }

    public DateTime SubjugationStartDate
    {
        get
        {
            // Unlike the two properties above, Parse throws on a null or unparseable startTime.
            return DateTime.Parse(startTime);
        }
    }

    // 攻撃に参加するチームを算出する
    public int calcAttackTeam
    {
        get
        {
            // Example: rankNum 1500 fails the first two tests and gives 3. A rank of 0 or below
            // gives 1.
            if (this.rankNum <= 300)
            {
                return 1;
            }
            else if (this.rankNum <= 1000)
            {
                return 2;
            }
            else if (this.rankNum <= 2000)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }
    }
}
