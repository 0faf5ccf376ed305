/// <summary>
/// マインクエスト情報応答結果クラス
/// </summary>
public class uMineQuestList : uWorldQuestList
{

	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Overwrites the previous list.
		masterDataManager.Instance.MineQuestList = this;
	}
}
