/// <summary>
/// 精霊取得数の取得結果
/// </summary>
public class APIResponseCardGetNum : APIResponseBase {
	public int cardNum ;
	/// <summary>
	/// PostProc makes this response the shared UserCardNum entry.
	/// </summary>
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.UserCardNum = this;
	}
};
