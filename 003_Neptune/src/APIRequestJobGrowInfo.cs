/*
 * Asks how many of an asset growing jobId needs; the reply's assetNum holds it.
 */
using System;

/// <summary>
/// API要求 [090401 ジョブ育成に必要なアセット数]
/// </summary>
public class APIRequestJobGrowInfo : APIRequestBase
{
	public override string activityId { get { return "090401"; } }
	public override Type responseType { get { return typeof(APIResponseJobGrowInfo); } }

	public int jobId;		// 育成するジョブID
	public int assetValue;	// 支払うアセットの種類
}
