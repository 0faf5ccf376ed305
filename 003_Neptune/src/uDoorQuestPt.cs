/*
 * Door quest point result, like the clear result but with a second action data value. PostProc
 * registers it as masterDataManager.DoorQuestPt, replacing any previous one.
 */
using System.Collections.Generic;

public class uDoorQuestPt : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int actionData1;																									// アクションタイプ1
	public int actionData2;																									// アクションタイプ2
	public int stepCount;																									// 表示ステップ数
	public List<uDoorQuestPtStepList> stepList;																				//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.DoorQuestPt = this;
    }
}
