/// <summary>
/// Inherits the quest execution data and stores itself as
/// masterDataManager.ErrandRodoriQuestEmulate.
/// </summary>
public class uErrandRodoriQuestEmulate : uQuestExecutionDataBase
{
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestEmulate = this;
    }
}
