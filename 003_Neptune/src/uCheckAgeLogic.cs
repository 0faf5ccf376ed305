/// <summary>
/// Caches the age-check response, carrying purchaseEnabled, on the manager singleton.
/// </summary>
public class uCheckAgeLogic : APIResponseBase {

	// 年齢確認による課金状態取得用
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.CheckAgeLogic = this;
    }

	public string purchaseEnabled { get; set; }

}
