/// <summary>
/// Reuses the world quest list shape, stored as masterDataManager.ErrandRodoriQuest.
/// </summary>
public class uErrandRodoriQuest: uWorldQuestList
{
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuest = this;
    }
}
