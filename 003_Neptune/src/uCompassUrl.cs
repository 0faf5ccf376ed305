/// <summary>
/// コンパスURL取得
/// </summary>
public class uCompassUrl : APIResponseBase
{
	public string compassUrl;
	
	
	// 通信完了時の処理(必要な場合のみ)
	public override void PostProc (string activityId)
	{
		// Keeps this response on the manager singleton for later reads of compassUrl.
		masterDataManager.Instance.CompassUrl = this;
	}
	
}
