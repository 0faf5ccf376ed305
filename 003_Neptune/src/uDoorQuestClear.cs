/*
 * Result of a door quest clear: the quest, its action type and data, a step count, and a step list
 * whose item type declares no fields. PostProc registers it as masterDataManager.DoorQuestClear.
 */
using System.Collections.Generic;

public class uDoorQuestClear : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int actionData1;																									// アクションタイプ1
	public int stepCount;																									// 表示ステップ数
	public List<uDoorQuestClearStepList> stepList;																			//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestClear = this;
    }
}
