/// <summary>
/// Rare raid league lookup with event id and league id; PostProc stores it as RareRaidLeagueInfo.
/// </summary>
public class uRareRaidLeagueInfo : APIResponseBase
{
    public int eventId;             //! 対象となったレアレイドイベントID
    public int leagueId;            //! 存在するリーグID

	#region APIResponseBase
	public override void PostProc(string activityId)
	{
		masterDataManager.Instance.RareRaidLeagueInfo = this;
	}
	#endregion
}
