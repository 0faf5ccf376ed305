/*
 * Card result of an errand quest: quest, action type, step count, one action data value and a
 * field-less step list. PostProc registers it as masterDataManager.ErrandRodoriQuestCard.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestCard : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int stepCount;																									// 表示ステップ数
	public int actionData1;																									// アクションタイプ1	
	public List<uErrandRodoriQuestCardStepList> stepList;																	//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestCard = this;
    }
}
