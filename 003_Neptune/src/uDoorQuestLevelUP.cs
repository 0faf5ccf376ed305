/*
 * Same quest, action and step-list shape as uDoorQuestClear. PostProc registers it as
 * masterDataManager.DoorQuestLevelUP, replacing any earlier one.
 */
using System.Collections.Generic;

public class uDoorQuestLevelUP : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int actionData1;																									// アクションタイプ1
	public int stepCount;																									// 表示ステップ数
	public List<uDoorQuestLevelUPStepList> stepList;																		//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestLevelUP = this;
    }
}
