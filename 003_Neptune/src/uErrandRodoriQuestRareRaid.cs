/// <summary>
/// Rare raid result carrying two action data values but no step list. PostProc stores it as
/// masterDataManager.ErrandRodoriQuestRareRaid.
/// </summary>
public class uErrandRodoriQuestRareRaid : APIResponseBase
{	
	public int questId;																										// クエストID
	public int actionType;																									// アクション可能タイプ
	public int actionData1;																									// アクションタイプ1
	public int actionData2;																									// アクションタイプ2
	public int stepCount;																									// 表示ステップ数

    public override void PostProc(string activityId)
    {
		masterDataManager.Instance.ErrandRodoriQuestRareRaid = this;
    }
}
