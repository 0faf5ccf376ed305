/// <summary>
/// メタルラッシュクエスト情報応答結果クラス
/// </summary>
public class uMetalRushExecutionData : uQuestExecutionDataBase
{
	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous execution data.
		masterDataManager.Instance.MetalRushExecutionData = this;
	}
}
