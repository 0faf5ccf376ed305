/// <summary>
/// 精霊取得矯正エクスカリバーの取得結果
/// </summary>
public class APIResponseCardGetExcalibur : APIResponseBase {
	public int result ;
	/// <summary>
	/// The result is kept only on this object; PostProc shares nothing.
	/// </summary>
	public override void PostProc(string activityId)
	{
		this.result = result;
	}
}
