/// <summary>
/// メタルラッシュクエスト情報応答結果クラス
/// </summary>
public class uMetalRushQuestList : uWorldQuestList
{
	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Stored in its own slot, apart from the world quest list.
		masterDataManager.Instance.MetalRushQuestList = this;
	}
}
