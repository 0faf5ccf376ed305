/*
 * Chooses the activity ID for a full moon quest save from the action type held in
 * masterDataManager.questWork, and takes all of its request fields from APIRequestWorldQuestSave.
 */
using UnityEngine;

public class APIRequestFullMoonQuestSave : APIRequestWorldQuestSave	{

	/// <summary>アクティビティID</summary>
	public override string activityId 
	{
		get
		{
			string id = "FQ0021";
			// The action type is read again on every access, so the ID follows questWork at the
			// moment it is asked for; any type without a case keeps the "FQ0021" default.
			switch(masterDataManager.questWork.QuestActionType)
			{
            case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
            case uQuestExecutionDataBase.eQuestActionType.EXIT:
				id = "FQ0021";
				break;
            case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:
				id = "FQ0022";
				break;
            case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE:
				id = "FQ0023";
				break;
            case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR:
				id = "FQ0024";
				break;
            case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:
				id = "FQ0042";
				break;
            case uQuestExecutionDataBase.eQuestActionType.QUEST_WARP:
				id = "FQ0051";
				break;
            case uQuestExecutionDataBase.eQuestActionType.MINE_APPEAR:
				id = "FQ0071";
				break;
			}
			return id;
		}
	}
}
