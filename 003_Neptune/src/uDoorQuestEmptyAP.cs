/*
 * Same quest, action and step-list shape as uDoorQuestClear, but PostProc registers it as
 * masterDataManager.DoorQuestEmptyAP, so the two results are held separately.
 */
using System.Collections.Generic;

public class uDoorQuestEmptyAP : APIResponseBase
{
	public int questId;																											// クエストID
	public int actionType;																										// アクション可能タイプ
	public int actionData1;																										// アクションタイプ1
	public int stepCount;																										// 表示ステップ数
	public List<uDoorQuestEmptyAPStepList> stepList;																			//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestEmptyAP = this;
    }
}
