/*
 * Represents one timed subjugation round. UpdateInstance takes StartTime and EndTime from second
 * offsets relative to the clock, and IsOpen then checks the current time against that window.
 */
using System;

public class uGuildSubjugationRound : APIResponseBase
{
    public int roundId;
    public string start;
    public string end;
    public int reminderTimeStart;
    public int reminderTimeEnd;
    public ROUND_STATUS status;
    public int winFlg;
    public int subjugationId;

    public DateTime StartTime;
    public DateTime EndTime;

    public enum ROUND_STATUS
    {
        Before = 1,
        InProcess = 2,
        After = 3,
    }

    public bool IsOpen
    {
        get
        {
            // A winFlg of 1 closes the round regardless of time.
            if (winFlg == 1)
            {
                return false;
            }
            if (StartTime > DateTime.Now)
            {
                return false;
            }
            if (EndTime < DateTime.Now)
            {
                return false;
            }
            return true;
        }
    }

    protected override void UpdateInstance()
    {
        // Example: reminderTimeStart -60 and reminderTimeEnd 600 give a window from one minute
        // before the update to ten minutes after it.
        StartTime = DateTime.Now.AddSeconds(reminderTimeStart);
        EndTime = DateTime.Now.AddSeconds(reminderTimeEnd);
    }
}
