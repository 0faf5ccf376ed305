/// <summary>
/// マインクエスト情報応答結果クラス
/// </summary>
public class uMineQuestExecutionData : uQuestExecutionDataBase
{

	public override void PostProc(string activityId)
	{
		// Stores this response as masterDataManager's current mine quest execution data.
		masterDataManager.Instance.MineQuestExecutionData = this;
	}
}
