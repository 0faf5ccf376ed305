/// <summary>
/// アバロンウォーのトップの取得結果
/// </summary>
public class APIResponseAvalonWarTop : uWorldQuestList {
	/// <summary>次の報酬</summary>
	public APIResponseAvalonWarTopNextReward nextQuestReward;
	/// <summary>次のポイント報酬</summary>
	public APIResponseAvalonWarTopNextReward nextPointReward;

	/// <summary>
	/// After parsing, this response becomes masterDataManager's AvalonWarTop before
	/// UIAvalonWar.UpdateCurrentQuest runs, so that call sees the new data if it reads
	/// AvalonWarTop.
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.AvalonWarTop = this;
		UIAvalonWar.UpdateCurrentQuest ();
	}
}
