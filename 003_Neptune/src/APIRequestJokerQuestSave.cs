/// <summary>
/// Saves a joker house quest step; the code follows the action type kept in
/// masterDataManager.questWork.QuestActionType, as the world quest save does.
/// No joker request code appears anywhere in the code: the code is JQ with the number the world
/// quest (WQ) and full moon (FQ) requests of the same kind use.
/// </summary>
public class APIRequestJokerQuestSave : APIRequestQuestSaveBase
{
	public int actionData1;
	public int actionData2;

	/// <summary>アクティビティID</summary>
	public override string activityId
	{
		get
		{
			switch (masterDataManager.questWork.QuestActionType)
			{
				case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:			return "JQ0022";
				case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:		return "JQ0023";
				case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:		return "JQ0024";
				case uQuestExecutionDataBase.eQuestActionType.RAID_APPEAR:		return "JQ0041";
				case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:	return "JQ0042";
			}
			return "JQ0021";
		}
	}
}
