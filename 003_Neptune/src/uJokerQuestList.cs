/// <summary>
/// ジョーカー屋敷クエスト情報応答結果クラス
/// </summary>
public class uJokerQuestList : uWorldQuestList
{
	/// <summary>
	/// 受信格納処理.
	/// </summary>
	/// <param name="activityId">受信用URL.</param>
	public override void PostProc(string activityId)
	{
		// Stored under its own slot, kept apart from the normal world quest list.
		masterDataManager.Instance.JokerQuestList = this;
	}
}
