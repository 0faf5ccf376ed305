/// <summary>
/// プレイヤーの進化の取得結果
/// </summary>
public class APIResponseRequestCardEvolution : APIResponseBase {
	/// <summary>
	/// PostProc is empty, so the local data does not change here.
	/// </summary>
	public override void PostProc(string activityId)
	{
	}
};
