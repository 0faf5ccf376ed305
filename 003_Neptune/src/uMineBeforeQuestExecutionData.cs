/// <summary>
/// Quest execution response, stored in masterDataManager when it is received.
/// </summary>
public class uMineBeforeQuestExecutionData : uQuestExecutionDataBase
{

	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.MineBeforeQuestExecutionData = this;
	}

}
