/*
 * Quest, action type, step count and a field-less step list. PostProc stores it as
 * masterDataManager.ErrandRodoriQuestFindDoor, replacing any earlier one.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestFindDoor : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int stepCount;																									// 表示ステップ数
	public List<uErrandRodoriQuestFindDoorStepList> stepList;																//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestFindDoor = this;
    }
}
