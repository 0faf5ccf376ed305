/*
 * Errand quest clear result without action data. PostProc stores it as
 * masterDataManager.ErrandRodoriQuestClear, replacing any earlier one.
 */
using System.Collections.Generic;

public class uErrandRodoriQuestClear : APIResponseBase
{
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int stepCount;																									// 表示ステップ数
	public List<uErrandRodoriQuestClearStepList> stepList;																	//ステップリスト

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestClear = this;
    }
}
