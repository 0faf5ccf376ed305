/*
 * General Avalon War save request. It carries step and reward lists, a quest id, an action type, a
 * step count, three action data values and a hash. Unlike the fixed-id save classes, its
 * activityId is worked out each time the getter runs, from the quest work's current action type.
 * The same object can therefore report a different id if that type changes between reads.
 */
using UnityEngine;
using System.Collections.Generic;

//===================================================================================================================
//==============================================  APIRequestAvalonWarSave  ==========================================
//===================================================================================================================
public class APIRequestAvalonWarSave : APIRequestBase
{
	public List<uQuestActionStepListData> stepList;
	public List<uQuestRewardListData> rewardList;
	public int questId;
	public int actionType;
	public int stepCount;
	public int actionData1;
	public int actionData2;
	public int actionData3;
	public string hash;

	public APIRequestAvalonWarSave() {}

	public override string activityId
	{
		get {
			string id = "AQ0021";
			uQuestExecutionDataBase.eQuestActionType ActionType = masterDataManager.questWork.QuestActionType;
			// LEVEL_UP gives "AQ0022". AP_EMPTY, EXIT and any type not listed keep the "AQ0021"
			// default. These ids match those fixed by the APIRequestAvalonWarSave* subclasses.
			switch ( ActionType ) {
			case uQuestExecutionDataBase.eQuestActionType.AP_EMPTY:
			case uQuestExecutionDataBase.eQuestActionType.EXIT:        	id = "AQ0021"; break;
			case uQuestExecutionDataBase.eQuestActionType.LEVEL_UP:    	id = "AQ0022"; break;
			case uQuestExecutionDataBase.eQuestActionType.CARD_CHOICE: 	id = "AQ0023"; break;
			case uQuestExecutionDataBase.eQuestActionType.QUEST_CLEAR: 	id = "AQ0024"; break;
			case uQuestExecutionDataBase.eQuestActionType.BOSS_BATTLE_WIN: 	id = "AQ0031"; break;
			case uQuestExecutionDataBase.eQuestActionType.RARERAID_APPEAR:	id = "AQ0042"; break;	// レアレイドの時の処理
			case uQuestExecutionDataBase.eQuestActionType.QUEST_AVALON_WAR:	id = "AQ0044"; break;
			}
			return id;
		}
	}
	public override System.Type responseType		{ get { return null; } }
}
