/// <summary>
/// PostProc publishes this instance as the manager's AvalonWarExecutionData.
/// </summary>
public class uAvalonWarExecutionData : uQuestExecutionDataBase
{
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.AvalonWarExecutionData = this;
	}
}
