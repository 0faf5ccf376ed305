/// <summary>
/// 精霊取得矯正汎用の取得結果
/// </summary>
public class APIResponseCardGetSpecial : APIResponseBase {
	/// <summary>取得済み判定</summary>
	public int result;

	/// <summary>
	/// As in the Excalibur and Damocles responses, PostProc stores nothing shared.
	/// </summary>
	public override void PostProc(string activityId)
	{
		this.result = result;
	}
};
