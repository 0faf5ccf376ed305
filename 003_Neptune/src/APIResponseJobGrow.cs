/// <summary>
/// ジョブ育成の結果: the accumulated experience before and after.
/// </summary>
public class APIResponseJobGrow : APIResponseBase
{
	public int beforeExp;
	public int afterExp;
}
