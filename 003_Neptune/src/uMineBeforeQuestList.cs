/// <summary>
/// マイン探索開始前クエスト情報応答結果クラス
/// </summary>
public class uMineBeforeQuestList : uWorldQuestList
{
	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous list.
		masterDataManager.Instance.MineBeforeQuestList = this;
	}
}
