/// <summary>
/// Reuses the world quest list shape and stores itself as masterDataManager.DoorQuest.
/// </summary>
public class uDoorQuest: uWorldQuestList
{
    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuest = this;
    }
}
