/*
 * Fetches the asset bundle manifest name; PostProc copies the manifestName string into the shared
 * AssetBundleManifestTemp, replacing whatever it held before.
 */
using System;

/***********************************************
/* リクエスト
/**********************************************/
public class APIRequestSystemGetAssetBundleInfo : APIRequestBase
{
	/// <summary>
	/// Returns the static ActivityId, so the instance and static forms always give the same id.
	/// </summary>
	public override string  activityId { get { return ActivityId; } }
	public static string ActivityId { get { return "000005"; } }
	public override Type    responseType { get { return typeof( APIResponseSystemGetAssetBundleInfo ); } }

}

public class APIResponseSystemGetAssetBundleInfo : APIResponseBase
{
	public string manifestName;

	public override void PostProc( string activityId )
	{
		masterDataManager.Instance.AssetBundleManifestTemp = manifestName;
	}
}
