/// <summary>
/// 精霊取得矯正ダモクレスの取得結果
/// </summary>
public class APIResponseCardGetDamocles : APIResponseBase {
	public int result;
	/// <summary>
	/// PostProc stores nothing in masterDataManager, unlike most responses here.
	/// </summary>
	public override void PostProc(string activityId)
	{
		this.result = result;
	}
};
