/*
 * Quest, action type, step count and a field-less step list. PostProc stores it as
 * masterDataManager.ErrandRodoriQuestEmptyAP, replacing any earlier one.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestEmptyAP : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int stepCount;																									// 表示ステップ数
	public List<uErrandRodoriQuestEmptyAPStepList> stepList;																//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestEmptyAP = this;
    }
}
