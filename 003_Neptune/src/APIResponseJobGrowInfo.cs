/// <summary>
/// ジョブ育成に必要なアセット数
/// </summary>
public class APIResponseJobGrowInfo : APIResponseBase
{
	public int assetNum;
}
