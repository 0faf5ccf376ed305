/// <summary>
/// ジョーカー屋敷クエスト情報応答結果クラス
/// </summary>
public class uJokerQuestExecutionData : uQuestExecutionDataBase
{
	public override void PostProc(string activityId)
	{
		// Stores this response as masterDataManager's current joker quest execution data.
		masterDataManager.Instance.JokerQuestExecutionData = this;
	}
}
