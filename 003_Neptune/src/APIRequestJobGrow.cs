using System;

/// <summary>
/// API要求 [090402 ジョブ育成]
/// </summary>
public class APIRequestJobGrow : APIRequestBase
{
	public override string activityId { get { return "090402"; } }
	public override Type responseType { get { return typeof(APIResponseJobGrow); } }

	public int jobId;		// 育成するジョブID
	public int assetValue;	// 支払うアセットの種類
	public int assetNum;	// 支払うアセット数
}
