/*
 * PostProc stores this active member count as masterDataManager's TeamTotalNum.
 */
using Network;
using GameDataEnums;

public class uTeamActiveCount : APIResponseBase
{
    public int activeNum = 0;
    public override void PostProc(string activityId)
    {
        masterDataManager.Instance.TeamTotalNum = this;
    }
}
