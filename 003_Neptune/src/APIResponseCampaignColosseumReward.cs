/// <summary>
/// PvP機会損失解消 キャンペーン受取可能報酬取得結果
/// </summary>
public class APIResponseCampaignColosseumReward : APIResponseBase {
	/// <summary>実行日が期間内</summary>
	public bool isOpened ;
    /// <summary>達成率</summary>
    public int per ;

	/// <summary>
	/// PostProc makes this response the shared CampaignColosseumReward entry on
	/// masterDataManager.Instance.
	/// </summary>
	public override void PostProc (string activityId)
	{
		masterDataManager.Instance.CampaignColosseumReward = this;
	}
}
