/// <summary>
/// Inherits the quest execution data and stores itself as masterDataManager.DoorQuestExecEmulate.
/// </summary>
public class uDoorQuestExecEmulate : uQuestExecutionDataBase
{
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestExecEmulate = this;
    }
}
