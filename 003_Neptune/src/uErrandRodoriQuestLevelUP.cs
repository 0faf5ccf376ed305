/*
 * Quest, action type, step count and a field-less step list. PostProc stores it as
 * masterDataManager.ErrandRodoriQuestLevelUP, replacing any earlier one.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestLevelUP : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int stepCount;																									// 表示ステップ数
	public List<uErrandRodoriQuestLevelUPStepList> stepList;																//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestLevelUP = this;
    }
}
